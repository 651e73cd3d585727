/*
 * Contract for leaderboards and achievements: set up from config arrays, log in, report scores,
 * show the lists and unlock achievements.
 */
namespace JalvoVio
{
    public interface IRanking
    {
        bool p_IsAuthenticated { get; }

        void Init(LeaderboardCfg[] leaderboardsCfg, AchievementsCfg[] achievementsCfg);
        void Login();
        void ReportScore(RCLeaderboard leaderboard, long score);
        void ShowLeaderboards();
        void ShowAchievements();
        void AchievementUnlock(RCAchievement achievement);
    }
}
