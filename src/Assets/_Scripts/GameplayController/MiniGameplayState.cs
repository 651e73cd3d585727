/*
 * Tracks one balloon attempt: its gum size, the scenario that sets its target ranges, and the
 * quality assigned on release. Quality stays None until CalculateBubbleQuality runs, so the Is*
 * queries answer false before the first release.
 */
using UnityEngine;

public class MiniGameplayState
{
    private float gumSize;

    private Scenario scenario;

    private BubbleQuality bubbleQuality;

    public MiniGameplayState(Scenario scenario)
    {
        this.scenario = scenario;

        bubbleQuality = BubbleQuality.None; 
    }

    public float GumSize
    {
        get
        {
            return gumSize;
        }
    }

    public Scenario Scenario
    {
        get
        {
            return scenario;
        }
    }

    public void AddGumSize(float sizeToAdd)
    {         
        gumSize += sizeToAdd;
    }

    public void ResetGumSize()
    {
        gumSize = 0.0f;
    }

    public float GetMaxRange()
    {
        return scenario.NormalRange.Max; 
    }

    /// <summary>
    /// Max cancels out, so this is 1 / Speed, the same blowing time GumController takes to reach
    /// NormalRange.Max.
    /// </summary>
    public float GetDuration()
    {         
        return Scenario.NormalRange.Max / (scenario.Speed * scenario.NormalRange.Max);
    }

    /// <summary>
    /// Uses the moving ranges at the moment of the call, so the same size can rate differently at
    /// different times. Perfect is tested before Normal, so a size in both ranges counts as
    /// Perfect. The too-small and too-big checks use the normal range, not the perfect one.
    /// </summary>
    public void CalculateBubbleQuality()
    {
        if (scenario.NormalRangeDynamic.IsValueTooSmall(gumSize))
        {
            bubbleQuality = BubbleQuality.TooSmall;
            return;
        }

        if (scenario.NormalRangeDynamic.IsValueTooBig(gumSize))
        {
            bubbleQuality = BubbleQuality.TooBig;
            return;
        }

        if (scenario.PerfectRangeDynamic.IsValueInside(gumSize))
        {
            bubbleQuality = BubbleQuality.Perfect;
            return;
        }

        if (scenario.NormalRangeDynamic.IsValueInside(gumSize))
        {
            bubbleQuality = BubbleQuality.Normal;
            return;
        }
    }

    public bool IsTooSmall()
    {
        return bubbleQuality == BubbleQuality.TooSmall;
    }

    public bool IsTooBig()
    {
        return bubbleQuality == BubbleQuality.TooBig;
    }

    public bool IsNormalOnly()
    {
        return bubbleQuality == BubbleQuality.Normal;
    }

    public bool IsNormalOrPerfect()
    {
        return IsNormalOnly() || IsPerfect();
    }

    public bool IsPerfect()
    {
        return bubbleQuality == BubbleQuality.Perfect;
    }
}
