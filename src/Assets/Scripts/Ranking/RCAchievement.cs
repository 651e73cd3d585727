namespace JalvoVio
{
    // Unlocked by ScoreCounter: HIGHSCORE1..4 at a high score of 50/200/500/1000, TOTALSCORE1..4 at a total score of 1k/10k/50k/100k.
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
