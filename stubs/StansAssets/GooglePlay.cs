// Stand-in for Stan's Assets' Google Play services (Google Play is not here): the connection object and the leaderboards and achievements calls, which are printed.
using SA.Common.Pattern;
using UnityEngine;

public class GooglePlayConnection : Singleton<GooglePlayConnection>
{
}

public class GooglePlayManager : Singleton<GooglePlayManager>
{
    public void ShowLeaderBoardsUI()
    {
        Debug.Log("GooglePlayManager: ShowLeaderBoardsUI");
    }

    public void ShowAchievementsUI()
    {
        Debug.Log("GooglePlayManager: ShowAchievementsUI");
    }

    public void UnlockAchievementById(string achievementId)
    {
        Debug.Log("GooglePlayManager: UnlockAchievementById " + achievementId);
    }
}
