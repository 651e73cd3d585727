using System;
using UnityEngine;

public class SwipeAnalyzerListener : MonoBehaviour
{
	protected bool isTouch;

	protected virtual void OnEnable()
	{
		SwipeAnalyzer.OnPointerDown = (Action)Delegate.Combine(SwipeAnalyzer.OnPointerDown, new Action(Activate));
		SwipeAnalyzer.OnPointerUp = (Action)Delegate.Combine(SwipeAnalyzer.OnPointerUp, new Action(Deactivate));
	}

	protected virtual void OnDisable()
	{
		SwipeAnalyzer.OnPointerDown = (Action)Delegate.Remove(SwipeAnalyzer.OnPointerDown, new Action(Activate));
		SwipeAnalyzer.OnPointerUp = (Action)Delegate.Remove(SwipeAnalyzer.OnPointerUp, new Action(Deactivate));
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
