/*
 * Asset holding gameplay tuning values: speed and perfect-range bounds, balloon size and hole
 * limits, combo phase, stat multipliers and curves. Each value is set in the inspector and read
 * through a getter. The curves are also public fields, and since AnimationCurve is a class, both
 * paths hand out the same objects. Changing a returned curve therefore changes the data every
 * reader sees.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DifficultySettingsDB : ScriptableObject
{
	[SerializeField]
	private int maxDifficultyScore;

	[SerializeField]
	[Range(0f, 1f)]
	private float minBallonSize;

	[SerializeField]
	private float minSpeed;

	[SerializeField]
	private float maxSpeed;

	[SerializeField]
	private float minPerfectRange;

	[SerializeField]
	private float maxPerfectRange;

	/// <summary>
	/// Public as well as serialized, so any script can replace the reference; SpeedCurve returns
	/// whatever is stored here, and the other curve fields below work the same way.
	/// </summary>
	[SerializeField]
	public AnimationCurve speedCurve;

	[SerializeField]
	public AnimationCurve sizeCurve;

	[SerializeField]
	public AnimationCurve normalRangeCurve;

	[SerializeField]
	public AnimationCurve perfectRangeCurve;

	[SerializeField]
	public AnimationCurve movingRangeSpeedCurve;

	[SerializeField]
	public AnimationCurve movingRangeAmplitudeCurve;

	[SerializeField]
	private float minBaloonHole;

	[SerializeField]
	private float comboIncreasePhase;

	[SerializeField]
	private float maxSpeedStatMultiplier;

	[SerializeField]
	private float minRangeStatMultiplier;

	[SerializeField]
	private float minPerfectStatMutiplier;

	[SerializeField]
	private int continueBalloonsOffset;

	/// <summary>
	/// DebugGumStatsInfo returns the info whatever this flag says, so readers must check the flag
	/// themselves.
	/// </summary>
	[SerializeField]
	private bool useDebugGumStats;

	/// <summary>
	/// Values set in the inspector never pass through the GumStatsInfo constructor check; only its
	/// Range attributes bound them there.
	/// </summary>
	[SerializeField]
	private GumStatsInfo debugGumStatsInfo;

	public int MaxDifficultyScore
	{
		get
		{
			return maxDifficultyScore;
		}
	}

	public float MinBallonSize
	{
		get
		{
			return minBallonSize;
		}
	}

	public float MinSpeed
	{
		get
		{
			return minSpeed;
		}
	}

	public float MaxSpeed
	{
		get
		{
			return maxSpeed;
		}
	}

	public float MinPerfectRange
	{
		get
		{
			return minPerfectRange;
		}
	}

	public float MaxPerfectRange
	{
		get
		{
			return maxPerfectRange;
		}
	}

	public AnimationCurve SpeedCurve
	{
		get
		{
			return speedCurve;
		}
	}

	public AnimationCurve SizeCurve
	{
		get
		{
			return sizeCurve;
		}
	}

	public AnimationCurve NormalRangeCurve
	{
		get
		{
			return normalRangeCurve;
		}
	}

	public AnimationCurve PerfectRangeCurve
	{
		get
		{
			return perfectRangeCurve;
		}
	}

	public AnimationCurve MovingRangeSpeedCurve
	{
		get
		{
			return movingRangeSpeedCurve;
		}
	}

	public AnimationCurve MovingRangeAmplitudeCurve
	{
		get
		{
			return movingRangeAmplitudeCurve;
		}
	}

	public float MinBaloonHole
	{
		get
		{
			return minBaloonHole;
		}
	}

	public float ComboIncreasePhase
	{
		get
		{
			return comboIncreasePhase;
		}
	}

	public float MaxSpeedStatMultiplier
	{
		get
		{
			return maxSpeedStatMultiplier;
		}
	}

	public float MinRangeStatMultiplier
	{
		get
		{
			return minRangeStatMultiplier;
		}
	}

	public float MinPerfectStatMutiplier
	{
		get
		{
			return minPerfectStatMutiplier;
		}
	}

	public int ContinueBalloonsOffset
	{
		get
		{
			return continueBalloonsOffset;
		}
	}

	public bool UseDebugGumStats
	{
		get
		{
			return useDebugGumStats;
		}
	}

	public GumStatsInfo DebugGumStatsInfo
	{
		get
		{
			return debugGumStatsInfo;
		}
	}
}
