/*
 * Makes a button's content look pressed by shifting chosen child rects down 12 units while the
 * pointer holds the button. The rects are restored when the pointer is released or dragged off,
 * and shifted again if it returns while still held. Positions are cached once in Awake, so rects
 * are always restored to, and shifted from, their Awake positions.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ButtonClickIconAdjust : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
	private const float adjustValue = 12;

	[SerializeField]
	private List<RectTransform> rectsToAdjust;
	
	private Button btn;

	private List<Vector2> basePositions;
	private List<Vector2> adjustedPositions;

	private bool isPressed = false;
	private bool isPointerAway = false;
	
	/// <summary>
	/// An editor reset fills the list with the RectTransform of every direct child.
	/// </summary>
	void Reset()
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

	// Use this for initialization
	void Awake()
	{
		btn = GetComponent<Button>();
		// Both caches read the same starting positions, so each adjusted entry is its base entry
		// minus 12 on y; for example, y 0 becomes -12.
		CacheBasePositions();
		CacheAdjustedPositions();
	}

	private void CacheBasePositions()
	{
		basePositions = new List<Vector2>();
		for (int i = 0; i < rectsToAdjust.Count; i++)
		{
			basePositions.Add(rectsToAdjust[i].anchoredPosition);
		}
	}

	private void CacheAdjustedPositions()
	{
		adjustedPositions = new List<Vector2>();
		for (int i = 0; i < rectsToAdjust.Count; i++)
		{
			adjustedPositions.Add(new Vector2(rectsToAdjust[i].anchoredPosition.x, rectsToAdjust[i].anchoredPosition.y - adjustValue));
		}
	}

	private void SetBasePosition()
	{
		for (int i = 0; i < rectsToAdjust.Count; i++)
		{
			rectsToAdjust[i].anchoredPosition = basePositions[i];
		}
	}

	private void SetAdjustedPosition()
	{
		for (int i = 0; i < rectsToAdjust.Count; i++)
		{
			rectsToAdjust[i].anchoredPosition = adjustedPositions[i];
		}
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		// A button that is not interactable does not shift, and isPressed stays false, so enter
		// and exit then do nothing.
		if(btn && btn.interactable)
		{
			SetAdjustedPosition();
			isPressed = true;
			isPointerAway = false;
		}
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		isPressed = false;
		// If the pointer had already left, the rects were restored on exit, so nothing more is
		// needed.
		if (!isPointerAway)
		{
			SetBasePosition();
		}
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		// Re-entering while still held shifts the content down again.
		if(btn && btn.interactable && isPressed)
		{
			isPointerAway = false;
			SetAdjustedPosition();
		}
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		if(isPressed)
		{
			isPointerAway = true;
			SetBasePosition();
		}
	}
}
