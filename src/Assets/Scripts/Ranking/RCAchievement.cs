/*
 * Eight achievement keys in two groups of four, one group for high score and one for total score.
 */
namespace JalvoVio
{
    public enum RCAchievement
    {
        HIGHSCORE1,
        HIGHSCORE2,
        HIGHSCORE3,
        HIGHSCORE4,
        TOTALSCORE1,
        TOTALSCORE2,
        TOTALSCORE3,
        TOTALSCORE4,
    }
}
