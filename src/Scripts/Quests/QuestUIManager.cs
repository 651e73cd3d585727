/*
 * Links a quest manager and a quest drawer that may appear in either order, using static fields
 * shared by all instances; whichever arrives second calls drawer.Init. Progress and new-quest
 * notices reach the drawer only while it exists and is active in the hierarchy, and are dropped
 * otherwise.
 */
using UnityEngine;

public class QuestUIManager : MonoBehaviour
{
    private static IQuestManagerInUI questManager;
    private static QuestUIDrawer drawer;

    public void Init(IQuestManagerInUI questManager)
    {
        QuestUIManager.questManager = questManager;

        if (drawer != null)
        {
            drawer.Init(questManager);
        }
    }

    public static void OnUIDrawerSpawned(QuestUIDrawer questUIDrawer)
    {
        drawer = questUIDrawer;

        if (questManager != null)
        {
            drawer.Init(questManager);
        }
    }

    public static void OnUIDrawerDestroyed()
    {
        drawer = null;
    }

    public void OnNewQuestStarted()
    {
        if (IsDrawerShown())
        {
            drawer.OnNewQuestStarted();
        }
    }

    public void OnProgressChanged()
    {
        if (IsDrawerShown())
        {
            drawer.OnProgressChanged();
        }
    }

    private bool IsDrawerShown()
    {
        return drawer != null && drawer.gameObject.activeInHierarchy;
    }
}
