/*
 * Shifts a toggle's child rects down while it is on and back to their original positions while it
 * is off. Both position sets are cached once in Awake.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Toggle))]
public class ToggleIconAdjust : MonoBehaviour
{
    /// <summary>
    /// Downward shift in anchored units; for example, base y 20 becomes 8 when on.
    /// </summary>
    const float adjustValue = 12;

    [SerializeField]
    List<RectTransform> rectsToAdjust;
    Toggle toggle;

    List<Vector2> basePositions;
    List<Vector2> adjustedPositions;

    bool isSelected;
    bool isPointerAway;

    /// <summary>
    /// In the editor, fills the list with every direct child's RectTransform when the component is
    /// added or reset.
    /// </summary>
    private void Reset()
    {
        rectsToAdjust = new List<RectTransform>();
        try
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                rectsToAdjust.Add(transform.GetChild(i).GetComponent<RectTransform>());
            }
        }
        catch
        {
            Debug.LogError("Failed to find button's child. You probably dont need ButtonClickIconAdjust component on this object.");
        }
    }

    private void Awake()
    {
        toggle = GetComponent<Toggle>();
        toggle.onValueChanged.AddListener(OnToggleStateChanged);

        // Both caches come from the positions at Awake, so rects moved later snap back to these
        // values on the next toggle change.
        CacheBasePositions();
        CacheAdjustedPositions();
    }

    void CacheBasePositions()
    {
        basePositions = new List<Vector2>();
        for (int i = 0; i < rectsToAdjust.Count; i++)
        { 
            basePositions.Add(rectsToAdjust[i].anchoredPosition);
        }
    }
    void CacheAdjustedPositions()
    {
        adjustedPositions = new List<Vector2>();
        for (int i = 0; i < rectsToAdjust.Count; i++)
        {
            // The list index matches rectsToAdjust, and the Set methods rely on that when
            // restoring positions.
            adjustedPositions.Add(new Vector2(rectsToAdjust[i].anchoredPosition.x, rectsToAdjust[i].anchoredPosition.y - adjustValue));
        }
    }

    void SetBasePosition()
    {
        for (int i = 0; i < rectsToAdjust.Count; i++)
        {
            rectsToAdjust[i].anchoredPosition = basePositions[i];
        }
    }
    void SetAdjustedPosition()
    {
        for (int i = 0; i < rectsToAdjust.Count; i++)
        {
            rectsToAdjust[i].anchoredPosition = adjustedPositions[i];
        }
    }

    public void OnToggleStateChanged(bool isOn)
    {
        if (isOn)
        {
            SetAdjustedPosition();
        }
        else
        {
            SetBasePosition();
        }
    }
}
