/*
 * Keys for the two leaderboards, high score and total score.
 */
namespace JalvoVio
{
    public enum RCLeaderboard
    {
        HIGHSCORE,
        TOTALSCORE,
    }
}
