/*
 * On Start, raises its static OnEnter with itself as the concrete type. Each closed generic type
 * has its own OnEnter and its own Inspector-set manager.
 */
using System;
using UnityEngine;

public abstract class GenericSceneInitializer<InitializerType,  DirectorInterface, ManagerType> : MonoBehaviour
    where InitializerType : GenericSceneInitializer<InitializerType, DirectorInterface, ManagerType> {

    [SerializeField]
    protected ManagerType manager;
    public static Action<InitializerType> OnEnter = delegate { };

    private void Start () {
        OnEnter((InitializerType)this);
    }
}
