namespace FenleZa
{
    // The economy values of the running experiment (ExperimentsManager.GetEconomyExperimentData).
    public interface EconomyExperimentData
    {
        int GetFreeGiftReward();
        int GetVideoGiftReward();
        int GetQuestReward();
        int GetGumPriceByOrder(int worldOrder);
        int GetCharPriceByOrder(int worldOrder, int charOrder);
    }
}
