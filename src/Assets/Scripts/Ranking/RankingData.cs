namespace JalvoVio
{
    // The player's best score on a leaderboard and rank there.
    public struct RankingData
    {
        public long m_score;
        public int m_rank;

        public RankingData(long score, int rank)
        {
            m_score = score;
            m_rank = rank;
        }
    }
}
