/*
 * Serializable pair that maps an RCLeaderboard value to its string leaderboard id.
 */
using System;

namespace JalvoVio
{
    [Serializable]
    public class LeaderboardCfg
    {
        public RCLeaderboard leaderboardEnum;
        public string leaderboardId;
    }
}
