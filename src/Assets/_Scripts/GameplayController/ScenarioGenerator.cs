/*
 * Builds each mini-game's Scenario from game progress and gum stats. Balloon count, reduced after
 * a continue, and combo give a difficulty progress value. Curves and multipliers from
 * DifficultySettingsDB turn that value into speed, the normal range, a perfect range inside it,
 * and the range motion. The returned scenario links to the previous one, and the caller must then
 * pass it to SetPreviousScenario for the next blend.
 */
using UnityEngine;

public class ScenarioGenerator : MonoBehaviour
{
    private Scenario previousScenario;

    private Scenario current;

    public Scenario GetScenario(int balloons, int combo, bool wasContinueUsed, GumStatsInfo gumStats)
    {
        DifficultySettingsDB difficultySettingsDB = DBs.DifficultySettingsDB;

        if (difficultySettingsDB.UseDebugGumStats)
        {
            gumStats = difficultySettingsDB.DebugGumStatsInfo;
        }

        int finalBalloons = balloons;

        if (wasContinueUsed)
        {
            // After a continue, the difficulty counts ContinueBalloonsOffset fewer balloons, never
            // below zero.
            finalBalloons -= difficultySettingsDB.ContinueBalloonsOffset;
            finalBalloons = Mathf.Clamp(finalBalloons, 0, int.MaxValue);
        }

        // Example: 10 balloons with MaxDifficultyScore 50 → 0.2; combo 3 with ComboIncreasePhase
        // 0.05 adds 0.1 → 0.3.
        float difficultyProgress = (float)finalBalloons / (float)difficultySettingsDB.MaxDifficultyScore;

        float comboProgressPoints = (combo - 1) * difficultySettingsDB.ComboIncreasePhase;
        difficultyProgress += comboProgressPoints;

        //speed
        float speed = difficultySettingsDB.MinSpeed * Mathf.Lerp(1, difficultySettingsDB.MaxSpeedStatMultiplier, GetStatFactor(gumStats.Speed));

        //size
        float gumSize   = Mathf.Lerp(difficultySettingsDB.MinBallonSize, 1, difficultySettingsDB.SizeCurve.Evaluate(difficultyProgress));

        //range
        float rangeSize = difficultySettingsDB.NormalRangeCurve.Evaluate(difficultyProgress) * gumSize * (1.0f - difficultySettingsDB.MinBaloonHole);
        // A higher range stat gives a factor closer to 1 and less shrinking by
        // MinRangeStatMultiplier.
        rangeSize *= Mathf.Lerp(1, difficultySettingsDB.MinRangeStatMultiplier, (1.0f - GetStatFactor(gumStats.Range)));
        // The normal range is at least 0.08 wide and ends at gumSize, so its lower bound can fall
        // below zero.
        rangeSize = Mathf.Clamp(rangeSize, 0.08f, 1.0f);

        GumRange normal = new GumRange(gumSize - rangeSize, gumSize);

        //perfect
        float perfectSize = Mathf.Lerp(difficultySettingsDB.MinPerfectRange, difficultySettingsDB.MaxPerfectRange, difficultySettingsDB.PerfectRangeCurve.Evaluate(difficultyProgress));
        perfectSize *= Mathf.Lerp(1, difficultySettingsDB.MinPerfectStatMutiplier, (1.0f - GetStatFactor(gumStats.Perfect)));
        perfectSize = Mathf.Clamp(perfectSize, 0.15f, 1.0f);
        // The perfect width is a fraction of the normal width. Example: fraction 0.3 and range
        // width 0.3 → 0.09.
        perfectSize *= rangeSize;

        //positioning
        var positionNormalized = 2.0F / 3.0F;
        // The perfect range is centered two-thirds of the way up the normal range. Example: normal
        // (0.6, 0.9) → center 0.8, perfect (0.755, 0.845).
        float rangeCenter = Mathf.Lerp(normal.Min, normal.Max, positionNormalized);

        GumRange perfect = new GumRange(rangeCenter - (perfectSize / 2.0f), rangeCenter + (perfectSize / 2.0f));

        float movingRangeSpeed = difficultySettingsDB.MovingRangeSpeedCurve.Evaluate(difficultyProgress);
        float movingRangeAmplitude = difficultySettingsDB.MovingRangeAmplitudeCurve.Evaluate(difficultyProgress);


        // Before the tutorial is completed, the range motion ignores the curves and uses fixed
        // speed and amplitude.
        if (!DeviceData.CompletedTutorial)
        {
            movingRangeSpeed = 0.0013015873f;
            movingRangeAmplitude = 0.1f;
        }

        current = new Scenario(normal, perfect, speed, movingRangeSpeed, movingRangeAmplitude, previousScenario);

        return current;
    }

    public void SetPreviousScenario(Scenario scenario)
    {
        previousScenario = scenario;
    }

    private float GetStatFactor(int stat)//returns 0-1 where 1 is max
    {
        // Maps stats 1..10 to 0..1; stat 5 → 4/9 ≈ 0.44. Values outside 1..10 go beyond that span.
        return (float)(stat - 1) / 9.0f;
    }
}
