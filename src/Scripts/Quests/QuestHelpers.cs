/*
 * Scales score targets by the required gum's points against the best multiplier among bought gums,
 * e.g. required 2 and best 4 give 0.5; without a required gum the factor is 1.
 */
using UnityEngine;

public class QuestHelpers : MonoBehaviour
{
    public static float GetGumPointsFactor(bool isRequiredGum, int requiredGumID)
    {
        if (isRequiredGum)
        {
            int gumPoints = StoredDataHelper.GetBestPointsMultiplierInBoughtGums();
            int gumPointsRequired = DBs.GumStatsDB.GetInfoByGumID(requiredGumID).Points;
            return (float)gumPointsRequired / gumPoints;
        }
        else
        {
            return 1;
        }
    }
}
