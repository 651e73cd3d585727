/// <summary>
/// Contract for a quest: it starts, as new or resumed, with a manager to call back, it ends, and it
/// exposes its UI view.
/// </summary>
public interface IQuest
{
    void StartQuest(bool isNewQuest, IQuestManagerInQuest questManager);
    void EndQuest();
    IQuestUI GetQuestUI();
}
