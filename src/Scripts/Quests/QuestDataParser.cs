/*
 * A MonoBehaviour whose Start and Update hooks are both empty.
 */
using UnityEngine;

public class QuestDataParser : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
        
    }
}
