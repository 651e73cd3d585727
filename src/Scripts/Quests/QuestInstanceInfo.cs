/*
 * Inspector entry pairing a quest ID and enabled flag with a prefab; IQuest runs GetComponent on
 * that prefab on every access.
 */
using System;
using UnityEngine;

[Serializable]
public class QuestInstanceInfo
{
    [SerializeField] private int ID_p;
    [SerializeField] private bool Enabled_p;
    [SerializeField] private GameObject Prefab_p;

    public int ID { get { return ID_p; } }
    public bool Enabled { get { return Enabled_p; } }
    public GameObject Prefab { get { return Prefab_p; } }
    public IQuest IQuest { get { return Prefab.GetComponent<IQuest>(); } }
}
