using System;

namespace JalvoVio
{
    // Which leaderboard id of the ranking service stands for a game leaderboard.
    [Serializable]
    public class LeaderboardCfg
    {
        public RCLeaderboard leaderboardEnum;
        public string leaderboardId;
    }
}
