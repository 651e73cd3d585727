/*
 * Stores the scene director and passes it on to the serialized CrossPromotionManager, which starts
 * the ad.
 */
using UnityEngine;

public class CrossPromotionSceneManager : MonoBehaviour
{
    [SerializeField] CrossPromotionManager crossPromotionManager;

    ICrossPromotionSceneDirector director;

    public void Init(ICrossPromotionSceneDirector director)
    {
        this.director = director;
        crossPromotionManager.Init(director);
    }
}
