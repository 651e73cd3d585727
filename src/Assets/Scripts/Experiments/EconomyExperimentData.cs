/*
 * Declares the economy values an experiment supplies: rewards and prices by world and character
 * order.
 */
namespace FenleZa
{
    public interface EconomyExperimentData
    {
        int GetFreeGiftReward();
        int GetVideoGiftReward();
        int GetQuestReward();
        int GetGumPriceByOrder(int worldOrder);
        int GetCharPriceByOrder(int worldOrder, int charOrder);
    }
}
