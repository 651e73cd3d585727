/*
 * Base component that mirrors touch state by subscribing to SwipeAnalyzer's pointer events while
 * enabled and unsubscribing when disabled.
 */
using UnityEngine;

public class SwipeAnalyzerListener : MonoBehaviour
{
	/// <summary>
	/// Stays false for a touch already in progress when the component is enabled, until the next
	/// pointer-down.
	/// </summary>
	protected bool isTouch;

	protected virtual void OnEnable()
	{
		SwipeAnalyzer.OnPointerDown += Activate;
		SwipeAnalyzer.OnPointerUp += Deactivate;
	}

	protected virtual void OnDisable()
	{
		SwipeAnalyzer.OnPointerDown -= Activate;
		SwipeAnalyzer.OnPointerUp -= Deactivate;
	}

	protected virtual void Activate()
	{
		isTouch = true;
	}

	protected virtual void Deactivate()
	{
		isTouch = false;
	}
}
