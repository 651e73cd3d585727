/*
 * Extension methods that map a SwipeDirection to its opposite or to one of its two perpendicular
 * directions.
 */
using UnityEngine;

public static class SwipeDirectionExt
{
	public static SwipeDirection Opposite(this SwipeDirection current)
	{
		switch (current)
		{
		case SwipeDirection.Left:
			return SwipeDirection.Right;
		case SwipeDirection.Right:
			return SwipeDirection.Left;
		case SwipeDirection.Up:
			return SwipeDirection.Down;
		case SwipeDirection.Down:
			return SwipeDirection.Up;
		default:
			// Values other than the four directions log an error and fall back to Down.
			Debug.LogError("You should never be here!");
			return SwipeDirection.Down;
		}
	}

	public static SwipeDirection FlipMin90Deg(this SwipeDirection current)
	{
		switch (current)
		{
		case SwipeDirection.Left:
			return SwipeDirection.Down;
		case SwipeDirection.Right:
			return SwipeDirection.Up;
		case SwipeDirection.Up:
			return SwipeDirection.Left;
		case SwipeDirection.Down:
			return SwipeDirection.Right;
		default:
			Debug.LogError("You should never be here!");
			return SwipeDirection.Down;
		}
	}

	public static SwipeDirection FlipPlus90Deg(this SwipeDirection current)
	{
		// Composes the two mappings: Left becomes Right and then Up, and Up becomes Down and then
		// Right. FlipPlus90Deg therefore undoes FlipMin90Deg.
		return current.Opposite().FlipMin90Deg();
	}
}
