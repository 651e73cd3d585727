/*
 * Shows the perfect and normal target rings for the current mini-game. Restart hides them, and
 * Init gives each ring a fresh material and shows them. After ApplyScenario stores a Scenario,
 * Update resizes all three rings every frame from the scenario's dynamic ranges.
 */
using UnityEngine;
using System.Collections.Generic;

public class GumRangesUI : MonoBehaviour
{
    [SerializeField] RangeBound normalRangeMin;
    [SerializeField] RangeBound normalRangeMax;
    [SerializeField] RangeSprite perfectRangeSprite;
    [SerializeField] AnimationCurve curve;

    private Scenario scenario;

    private List<Coroutine> scaleCurves = null;
    private Coroutine rangeRotatorCoroutine;
    private float rotateSpeedAcumulator = 0f;

    public void Restart()
    {
        rotateSpeedAcumulator = 0f;
        SetRangesVisible(false);
    }

    public void Init()
    {
        perfectRangeSprite.Init();
        normalRangeMin.Init();
        normalRangeMax.Init();
        SetRangesVisible(true);
    }

    public void ApplyScenario(Scenario newScenario)
    {
        // Any coroutines tracked in scaleCurves are stopped before switching scenario.
        if (scaleCurves != null)
        {
            foreach (Coroutine corutine in scaleCurves)
            {
                if (corutine != null)
                {
                    StopCoroutine(corutine);
                }
            }

            scaleCurves = null;
        }

        scenario = newScenario;
        // Sizes are applied at once so the rings match the new scenario before the next Update.
        RefreshRangesSize();
    }

    private void Update()
    {
        if (scenario != null)
        {
            RefreshRangesSize();
        }
    }
    
    private void RefreshRangesSize()
    {
        // The static Scenario time accumulator is advanced by the frame time before the dynamic
        // ranges are read.
        Scenario.UpdateTimeAccumulator(Time.deltaTime);
        
        perfectRangeSprite.UpperBound = scenario.PerfectRangeDynamic.Max;
        perfectRangeSprite.SetLowerBound(scenario.PerfectRangeDynamic.Max, scenario.PerfectRangeDynamic.Min);

        normalRangeMin.Size = Vector3.one * scenario.NormalRangeDynamic.Min;
        // The max ring gets an extra 0.004 so it is drawn slightly outside the stored maximum.
        normalRangeMax.Size = Vector3.one * scenario.NormalRangeDynamic.Max + Vector3.one * 0.004f;
    }

    private void SetRangesVisible(bool isVisible)
    {
        perfectRangeSprite.gameObject.SetActive(isVisible);
        normalRangeMin.gameObject.SetActive(isVisible);
        normalRangeMax.gameObject.SetActive(isVisible);
    }
}
