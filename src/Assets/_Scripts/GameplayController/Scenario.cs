/*
 * Defines a mini-game's target gum-size ranges and growth speed, plus GumRange, a min–max interval
 * with classification and interpolation. The dynamic ranges slide down and up by rangeAmplitude on
 * a sine wave. For the first second after creation, a scenario blends from the previous one's
 * moving range. The wave's clock and phase are static, so every scenario shares one oscillation.
 */
using UnityEngine;

public class Scenario
{
    /// <summary>
    /// Static and only ever added to, so the oscillation phase carries across scenarios and games.
    /// </summary>
    private static float timeAccumulator = 0;

    private AnimationCurve  growingCurve;

    private float speed;
    
    private float rangeAmplitude;
    /// <summary>
    /// Static: each constructor overwrites it, so the newest scenario's speed drives the shared
    /// oscillation and decides for all instances whether ranges move.
    /// </summary>
    private static float rangeSpeed;
    /// <summary>
    /// Sine mapped to 0..1; 0 means the unshifted range and 1 means the range lowered by the full
    /// amplitude.
    /// </summary>
    private static float tAmplitude;

    private GumRange normalRange;
    private GumRange perfectRange;  

    //handles transition between scenarios
    private Scenario previousScenario;
    private float initTime;   

    public Scenario(GumRange normalRange, GumRange perfectRange, float speed, float rangeSpeed, float rangeAmplitude, Scenario previousScenario)
    {
        this.speed = speed;

        this.normalRange = normalRange;        
        this.perfectRange = perfectRange;
        
        this.rangeAmplitude = rangeAmplitude;
        this.previousScenario = previousScenario;

        Scenario.rangeSpeed = rangeSpeed;

        // Start time of the one-second blend from the previous scenario in the dynamic range
        // getters.
        initTime = Time.time;
    }    

    public float Speed
    {
        get
        {
            return speed; 
        }
    }

    public GumRange NormalRange
    {
        get
        {
            return normalRange;
        }
    }

    public GumRange PerfectRange
    {
        get
        {
            return perfectRange;
        }
    }

    /// <summary>
    /// Advances the shared wave by deltaTime × rangeSpeed and recomputes the shared tAmplitude used
    /// by both dynamic ranges.
    /// </summary>
    public static void UpdateTimeAccumulator(float deltaTime)
    {
        timeAccumulator += deltaTime * rangeSpeed;
        tAmplitude = (Mathf.Sin(timeAccumulator) + 1f) / 2f;
    }

    public GumRange NormalRangeDynamic
    {
        get
        {
            if (rangeSpeed <= 0)
            {
                return normalRange;
            }

            // Example: normal (0.5, 0.8), amplitude 0.1, tAmplitude 0.5 → (0.45, 0.75).
            GumRange range = GumRange.Lerp(normalRange,  normalRange - rangeAmplitude, tAmplitude);

            float deltaTime = (Time.time - initTime);

            // During the first second, the result moves linearly from the previous scenario's
            // moving range to this one. Example: 0.25 s in, previous (0.3, 0.6) and current (0.45,
            // 0.75) → (0.3375, 0.6375).
            if (previousScenario != null && deltaTime <= 1.0f)
            {
                GumRange previousRange = GumRange.Lerp(previousScenario.NormalRange, previousScenario.NormalRange - previousScenario.rangeAmplitude, tAmplitude);

                range = GumRange.Lerp(previousRange, range, deltaTime);
            }
            
            return range;
        }
    }

    public GumRange PerfectRangeDynamic
    {
        get
        {
            if (rangeSpeed <= 0)
            {
                return perfectRange; 
            }

            GumRange range = GumRange.Lerp(perfectRange, perfectRange - rangeAmplitude, tAmplitude);

            float deltaTime = (Time.time - initTime);

            if (previousScenario != null && deltaTime <= 1.0f)
            {
                GumRange previousRange = GumRange.Lerp(previousScenario.PerfectRange, previousScenario.PerfectRange - previousScenario.rangeAmplitude, tAmplitude);

                range = GumRange.Lerp(previousRange, range, deltaTime);
            }

            return range;
        }
    }
}

[System.Serializable]
public struct GumRange
{
    private float   min;
    private float   max;

    public GumRange(float min, float max)
    {
        this.min = min;
        this.max = max;
    }

    public float Min
    {
        get
        {
            return min;
        }
    }

    public float Max
    {
        get
        {
            return max;
        }
    }

    public bool IsValueInside(float value)
    {
        return GetValueInGumRange(value) == ValueInGumRange.Inside;
    }

    public bool IsValueTooBig(float value)
    {
        return GetValueInGumRange(value) == ValueInGumRange.TooBig;
    }

    public bool IsValueTooSmall(float value)
    {
        return GetValueInGumRange(value) == ValueInGumRange.TooSmall;
    }

    /// <summary>
    /// Both bounds are inclusive: a value equal to min or max is Inside.
    /// </summary>
    public ValueInGumRange GetValueInGumRange(float value)
    {
        if (value < min)
        {
            return ValueInGumRange.TooSmall;
        }

        if (value <= max)
        {
            return ValueInGumRange.Inside;
        }

        return ValueInGumRange.TooBig;
    }

    public static GumRange operator +(GumRange gumRange, float val)
    {
        return new GumRange(gumRange.min + val, gumRange.max + val);
    }

    public static GumRange operator -(GumRange gumRange, float val)
    {
        return new GumRange(gumRange.min - val, gumRange.max - val);
    }

    public static GumRange Lerp(GumRange rangeA, GumRange rangeB, float t)
    {
        return new GumRange(Mathf.Lerp(rangeA.min, rangeB.min, t), Mathf.Lerp(rangeA.max, rangeB.max, t));
    }

    public override string ToString()
    {
        return string.Format("min: {0} max: {1}", min, max);
    }
}
