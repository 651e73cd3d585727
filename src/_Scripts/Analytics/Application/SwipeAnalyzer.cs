/*
 * Tracks one touch per frame and exposes its start, current and previous positions through static
 * getters. Update reads the first touch. It fires OnPointerDown on the first touching frame and
 * OnPointerUp on the first frame with no touch, and keeps a short position history in between.
 * Every static getter reads the instance stored in Start, so none may be used before that Start
 * has run. Deltas run from the current position back toward the earlier one, so a swipe to the
 * right gives a negative x.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SwipeAnalyzer : MonoBehaviour
{
	/// <summary>
	/// Number of positions kept; RefreshHistory drops the oldest once this many are stored.
	/// </summary>
	private const int HISTORY_LENGHT = 3;

	private static SwipeAnalyzer instance;

	private bool wasTouch;

	private Vector3 startSwipingPosition;

	private Vector2 inches;

	private float pxPerInchHorizontal;

	private Vector3 lastFrameInputPosition;

	private Vector3 currentFrameInputPosition;

	private float scalingFactor;

	private bool isPointerUpFrame;

	private List<Vector2> history;

	private Vector2 ScreenSize
	{
		get
		{
			return new Vector2(Screen.width, Screen.height);
		}
	}

	private void Start()
	{
		instance = this;
		// The DPI factor is computed once here, so the magnitude getters do not follow later DPI
		// changes.
		scalingFactor = ScalingFactor;
		instance.history = new List<Vector2>();
	}

	private void Update()
	{
		// Cleared at the start of every frame, so the release state lasts only for the frame in
		// which OnPointerUp fires.
		isPointerUpFrame = false;
		if (IsInput)
		{
			if (!wasTouch)
			{
				startSwipingPosition = InputPosition;
				// Setting current to the start before the copy below makes last and current equal
				// on the first frame, so LastFrameInputDelta starts at zero.
				currentFrameInputPosition = InputPosition;
				OnPointerDown();
				wasTouch = true;
			}
			lastFrameInputPosition = currentFrameInputPosition;
			currentFrameInputPosition = InputPosition;
			RefreshHistory();
		}
		else
		{
			if (wasTouch)
			{
				isPointerUpFrame = true;
				OnPointerUp();
				// History is cleared after OnPointerUp, so handlers run from that event still see
				// the final samples.
				ClearHistory();
			}
			wasTouch = false;
		}
	}

	public static bool IsInput
	{
		get
		{
			return Input.touchCount > 0;
		}
	}

	public static Vector3 InputPosition
	{
		get
		{
			if (!IsInput && !instance.isPointerUpFrame)
			{
				return Vector3.zero;
			}
			// On the release frame there is no touch to read, so the last sampled position is
			// returned instead of zero, keeping deltas valid inside OnPointerUp handlers.
			if (instance.isPointerUpFrame)
			{
				return instance.currentFrameInputPosition;
			}
			return Input.GetTouch(0).position;
		}
	}

	public static Vector3 InputDelta
	{
		get
		{
			if (!IsInput && !instance.isPointerUpFrame)
			{
				return Vector3.zero;
			}
			return instance.startSwipingPosition - instance.currentFrameInputPosition;
		}
	}

	public static Vector3 AbsInputDelta
	{
		get
		{
			return new Vector3(Mathf.Abs(InputDelta.x), Mathf.Abs(InputDelta.y), Mathf.Abs(InputDelta.z));
		}
	}

	public static Vector3 InputDeltaNormalized
	{
		get
		{
			// InverseLerp clamps to 0..1, giving the signed share of the screen size; width 1080
			// and an x delta of -540 give -0.5, and a delta wider than the screen stays at ±1.
			float normalizedX = DeltaSign.x * Mathf.InverseLerp(0f, instance.ScreenSize.x, Mathf.Abs(InputDelta.x));
			float normalizedY = DeltaSign.y * Mathf.InverseLerp(0f, instance.ScreenSize.y, Mathf.Abs(InputDelta.y));
			return new Vector3(normalizedX, normalizedY, 0f);
		}
	}

	public static Vector3 LastFrameInputDelta
	{
		get
		{
			if (!IsInput && !instance.isPointerUpFrame)
			{
				return Vector3.zero;
			}
			return instance.lastFrameInputPosition - instance.currentFrameInputPosition;
		}
	}

	public static Vector3 AbsLastFrameInputDelta
	{
		get
		{
			return new Vector3(Mathf.Abs(LastFrameInputDelta.x), Mathf.Abs(LastFrameInputDelta.y), Mathf.Abs(LastFrameInputDelta.z));
		}
	}

	public static float InputMagnitude
	{
		get
		{
			return (InputDelta * instance.scalingFactor).magnitude;
		}
	}

	public static float LastFrameMagnitude
	{
		get
		{
			return (LastFrameInputDelta * instance.scalingFactor).magnitude;
		}
	}

	public static float HistoryMagnitude
	{
		get
		{
			Vector2 delta = new Vector2(0f, 0f);
			if (instance.history.Count > 1)
			{
				Vector2 oldest = instance.history[0];
				// With at most three samples, Clamp(0, Count - 1, 2) yields the last index: Count
				// 2 gives 1 and Count 3 gives 2. Samples at x 100, 130 and 160 with a factor of
				// 0.707 give (-60, 0), a magnitude of about 42.4.
				Vector2 newest = instance.history[Mathf.Clamp(0, instance.history.Count - 1, 2)];
				delta = oldest - newest;
			}
			return (delta * instance.scalingFactor).magnitude;
		}
	}

	public static Vector2 HistoryDelta
	{
		get
		{
			Vector2 a = Vector2.zero;
			Vector2 b = Vector2.zero;
			if (instance.history.Count > 1)
			{
				a = instance.history[0];
				b = instance.history[Mathf.Clamp(0, instance.history.Count - 1, 2)];
			}
			return a - b;
		}
	}

	public static Vector3 DeltaSign
	{
		get
		{
			// Mathf.Sign returns 1 for zero, so an axis with no movement counts as positive.
			return new Vector3(Mathf.Sign(InputDelta.x), Mathf.Sign(InputDelta.y), Mathf.Sign(InputDelta.z));
		}
	}

	public static float ScalingFactor
	{
		get
		{
			float result = 1f;
			int referenceDpi = 200;
			if (Screen.dpi > 0f && referenceDpi > 0)
			{
				// Scales pixel distances toward a 200 DPI reference: 200 DPI gives 1 and 400 DPI
				// gives about 0.707. When Screen.dpi reports 0, the factor stays 1.
				result = Mathf.Sqrt(referenceDpi) / Mathf.Sqrt(Screen.dpi);
			}
			return result;
		}
	}

	private void RefreshHistory()
	{
		if (history.Count >= HISTORY_LENGHT)
		{
			history.RemoveAt(0);
		}
		history.Add(InputPosition);
	}

	private void ClearHistory()
	{
		history.Clear();
	}

	/// <summary>
	/// Starts as an empty delegate, so Update can invoke it without a null check when nothing has
	/// subscribed.
	/// </summary>
	public static Action OnPointerDown = delegate
	{
	};

	public static Action OnPointerUp = delegate
	{
	};
}
