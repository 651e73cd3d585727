/*
 * Turns balloon outcomes into score, coins and combo, and settles a finished game into persistent
 * player data. OnBalloonSuccess runs once per successful balloon, while the current mini-game is
 * still the one just rated. OnGameEnded runs once when the result scene opens: it filters the
 * score, applies bonuses, updates totals, experience, level rewards and high score, then reports
 * to leaderboards and achievements.
 */
using JalvoVio;
using UnityEngine;

public class ScoreCounter : MonoBehaviour
{
    private IGameplayStateProvider  gameplayStateProvider;
    private IGumStatsProvider       gumStatsProvider;

    private GameplayState gameplayState
    {
        get
        {
            return gameplayStateProvider.GetGameplayState();
        }
    }

    public void Init(IGameplayStateProvider gameplayStateProvider, IGumStatsProvider gumStatsProvider)
    {
        this.gameplayStateProvider = gameplayStateProvider;
        this.gumStatsProvider = gumStatsProvider;
    }

    public void OnBalloonSuccess()
    {
        GumStatsInfo gumStatsInfo = gumStatsProvider.GetGumStats();

        int miniScore = 0;

        if (gameplayState.CurrentMiniGameplayState.IsTooSmall())
        {
            miniScore = 0;
        }
        else if (gameplayState.CurrentMiniGameplayState.IsNormalOrPerfect())
        {
            miniScore = gumStatsInfo.Points;

            if (gameplayState.CurrentMiniGameplayState.IsPerfect())
            {
                // A perfect is worth Points × (1 + Combo), using the combo before it increments.
                // Example: Points 2 and Combo 3 → 8.
                miniScore += miniScore * gameplayState.Combo;

                gameplayState.AddCoins(gumStatsInfo.Coins);

                gameplayState.AddCombo();

                // The combo has just been incremented, so Combo - 1 is the value used for this
                // balloon's score.
                SoundManager.Instance.PlayBalloonPerfectAccept(gameplayState.Combo - 1);
            }
            else
            {
                SoundManager.Instance.PlayBalloonNormalAccept();
            }
        }
        else
        {
            Debug.LogError("NotHandledCase");
        }

        // Any non-perfect result resets the combo to 1.
        if (!gameplayState.CurrentMiniGameplayState.IsPerfect())
        {
            gameplayState.DecreaseCombo();
        }

        gameplayState.AddScore(miniScore);

        // The tutorial counts as completed once more than two balloons have scored. This check
        // runs on every later success as well.
        if (gameplayState.Balloons > 2)
        {
            DeviceData.CompletedTutorial = true;

            SelbeDor.Onboarding.Milestones.TutorialCompleted.LogEvent();
        }
    }

    public void OnGameEnded()
    {
        // The filtered score is what gets stored in totals, compared against the high score and
        // reported.
        gameplayState.FilterScore();

        if (StoredDataHelper.IsVip())
        {
            gameplayState.AddVipBonus();
        }

        StoredData.CloudData.Coins          += gameplayState.Coins;
        StoredData.CloudData.TotalScore     += gameplayState.Score;
        StoredData.CloudData.GamesPlayed    += 1;
        StoredData.CloudData.Exp            += gameplayState.Balloons;

        // The level before this game is derived by removing the balloons just added. The reward
        // covers every level gained, from prevLevel to level.
        int prevLevel = StoredDataHelper.GetLevelForExperienceCount(StoredData.CloudData.Exp - gameplayState.Balloons);
        int level = StoredDataHelper.GetLevelForExperienceCount(StoredData.CloudData.Exp);
        int dif = level - prevLevel;

        if (dif > 0)
        {
            int levelUpRewardCoin = StoredDataHelper.GetLevelUpCoinReward(prevLevel, level);
            StoredData.CloudData.Coins += levelUpRewardCoin;
        }

        // A strict comparison: matching the stored high score does not set WasNewHighScore.
        if (StoredData.CloudData.HighScore < gameplayState.Score)
        {
            StoredData.CloudData.HighScore = gameplayState.Score;
            gameplayState.SetWasNewHighScore();
        }

        ReportScoresToLeaderboards();
        ReportAchievements();
    }


    #region RankingPlugins
    private void ReportScoresToLeaderboards()
    {
        RankingCloudAdapter.Instance.p_rankingInstance.ReportScore(RCLeaderboard.HIGHSCORE, StoredData.CloudData.HighScore);
        RankingCloudAdapter.Instance.p_rankingInstance.ReportScore(RCLeaderboard.TOTALSCORE, StoredData.CloudData.TotalScore);
    }

    /// <summary>
    /// Each threshold is checked against the stored totals on every game end, so achievements
    /// already earned are sent again.
    /// </summary>
    private void ReportAchievements()
    {        
        TryUnlockHighScoreAchievement(RCAchievement.HIGHSCORE1, 50);
        TryUnlockHighScoreAchievement(RCAchievement.HIGHSCORE2, 200);
        TryUnlockHighScoreAchievement(RCAchievement.HIGHSCORE3, 500);
        TryUnlockHighScoreAchievement(RCAchievement.HIGHSCORE4, 1000);

        TryUnlockTotalScoreAchievement(RCAchievement.TOTALSCORE1, 1000);
        TryUnlockTotalScoreAchievement(RCAchievement.TOTALSCORE2, 10000);
        TryUnlockTotalScoreAchievement(RCAchievement.TOTALSCORE3, 50000);
        TryUnlockTotalScoreAchievement(RCAchievement.TOTALSCORE4, 100000);
    }

    private void TryUnlockHighScoreAchievement(RCAchievement achievement, int highScoreToBeat)
    {
        if (StoredData.CloudData.HighScore >= highScoreToBeat)
        {
            RankingCloudAdapter.Instance.p_rankingInstance.AchievementUnlock(achievement);
        }
    }

    private void TryUnlockTotalScoreAchievement(RCAchievement achievement, int totalScoreToBeat)
    {
        if (StoredData.CloudData.TotalScore >= totalScoreToBeat)
        {
            RankingCloudAdapter.Instance.p_rankingInstance.AchievementUnlock(achievement);
        }
    }
    #endregion
}
