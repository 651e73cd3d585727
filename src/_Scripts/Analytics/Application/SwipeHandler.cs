/*
 * Turns touch movement from SwipeAnalyzer into discrete SwipeDirection events. While enabled, it
 * checks each frame whether the current touch has moved past the threshold over its recent
 * history. When it has, it classifies the last frame's movement by its dominant axis and calls
 * OnSwipe, at most once per touch.
 */
using System;
using UnityEngine;

public class SwipeHandler : SwipeAnalyzerListener
{
	public static Action<SwipeDirection> OnSwipe = null;
	public static float lastSwipeAngle;
	[Tooltip("Clockwise")]
	public float inputRotation;
	[SerializeField]
	private float swipeThreshold;
	private bool enable = true;

	public bool Enable
	{
		get
		{
			return enable;
		}
		set
		{
			// Re-enabling off TV runs the check at once, so a touch that crossed the threshold
			// while disabled fires in the same frame.
			if (!PlatformRecognition.IsTV &&  !enable && value)
			{
				Hit();
			}
			enable = value;
		}
	}

	private void Awake()
	{
	}

	protected override void Deactivate()
	{
		base.Deactivate();
	}

	private void Update()
	{
		if (Enable)
		{
			Hit();
		}
	}

	private void Hit()
	{
		if (isTouch && OnSwipe != null && SwipeAnalyzer.HistoryMagnitude > swipeThreshold)
		{
			TriggerSwipe(SwipeAnalyzer.LastFrameInputDelta);
			// Clearing isTouch here limits each touch to one swipe until the next pointer-down.
			Deactivate();
		}
	}

	private void HandleArrows()
	{
		HandleArrow(KeyCode.LeftArrow, SwipeDirection.Left);
		HandleArrow(KeyCode.RightArrow, SwipeDirection.Right);
		HandleArrow(KeyCode.UpArrow, SwipeDirection.Up);
		HandleArrow(KeyCode.DownArrow, SwipeDirection.Down);
	}

	private void HandleArrow(KeyCode arrow, SwipeDirection direction)
	{
		if (Input.GetKeyDown(arrow))
		{
			OnSwipe(direction);
		}
	}

	public void TriggerSwipe(Vector2 delta)
	{
		delta.Normalize();
		delta = Quaternion.AngleAxis(inputRotation, Vector3.forward) * delta;
		Vector2 absDelta = new Vector2(Mathf.Abs(delta.x), Mathf.Abs(delta.y));
		// Unsigned angle from the positive x axis, between 0 and 180 degrees.
		lastSwipeAngle = Vector2.Angle(Vector2.right, delta);
		if (absDelta.x > absDelta.y)
		{
			// Deltas run from the current position back toward the previous one, so a negative x
			// means the finger moved right. A zero delta stays zero after normalizing, ties the
			// axes and falls through to Up.
			OnSwipe((delta.x <= 0f) ? SwipeDirection.Right : SwipeDirection.Left);
		}
		else
		{
			OnSwipe((delta.y <= 0f) ? SwipeDirection.Up : SwipeDirection.Down);
		}
	}
}
