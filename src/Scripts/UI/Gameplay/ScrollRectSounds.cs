/*
 * Plays a scroll sound each time a ScrollRect's normalized position passes the centre of one of
 * its items. Item centres are computed once in Start from the child count of itemsParent. Update
 * compares the position of the current frame with that of the previous frame. The vertical axis is
 * used when the ScrollRect scrolls vertically, and the horizontal axis otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Script to add sounds while scrolling.
/// </summary>
public class ScrollRectSounds : MonoBehaviour
{
    [SerializeField]
    private Transform itemsParent;

    private ScrollRect scroll;

    /// <summary>
    /// The position of the previous frame. It is seeded in Start so the first Update does not count
    /// a jump from 0.
    /// </summary>
    private float lastPhase;

    private List<float> itemsPhases = new List<float>();

    private void Awake()
    {
        // Requires a ScrollRect on the same GameObject.
        scroll = GetComponent<ScrollRect>();
    }

    private void Start()
    {
        RecalculateItemsPhases();
        lastPhase = GetPhase();
    }

    private void Update()
    {
        float currentPhase = GetPhase();
        // At most one sound per frame, even if a fast scroll passed several item centres.
        if (ShouldPlaySound(currentPhase, lastPhase))
        {
            Singleton<SoundManager>.Instance.PlayScroll();
        }
        lastPhase = currentPhase;
    }
    private bool ShouldPlaySound(float currentPhase, float lastPhase)
    {
        foreach (float itemPhase in itemsPhases)
        {
            if (HasPhaseCrossedItemPhase(currentPhase, lastPhase, itemPhase))
            {
                return true;
            }
        }
        return false;
    }

    private bool HasPhaseCrossedItemPhase(float currentPhase, float lastPhase, float itemPhase)
    {
        // Checks both directions. The previous position may sit exactly on the centre, but the
        // current position must be strictly past it, so resting on a centre does not repeat the
        // sound.
        if (currentPhase > itemPhase && lastPhase <= itemPhase)
        {
            return true;
        }

        if (currentPhase < itemPhase && lastPhase >= itemPhase)
        {
            return true;
        }

        return false;
    }

    private float GetPhase()
    {
        return (scroll.vertical ? scroll.normalizedPosition.y : scroll.normalizedPosition.x);
    }

    private void RecalculateItemsPhases()
    {
        int itemsCount = itemsParent.childCount;
        itemsPhases = new List<float>();
        for (int i = 0; i < itemsCount; i++)
        {
            // Centres each item in its equal slice of 0 to 1. Four children give 0.125, 0.375,
            // 0.625 and 0.875. Zero children leave the list empty and no sound plays.
            float currentItemPhase = (float)i / itemsCount + (1f / itemsCount) / 2;
            itemsPhases.Add(currentItemPhase);
        }
    }
}
