/*
 * Quest base for counts measured per game. When inOneGame is set, each report is judged as a
 * single game's total instead of being added to earlier games, and the description gains " IN A
 * SINGLE GAME".
 */
using UnityEngine;

public abstract class BaseQuestInOneGame<T> : BaseQuest
{
    [SerializeField]
    protected bool inOneGame;

    protected override string GetCustomDescription()
    {
        return GetCustomDescriptionInOneGame(inOneGame) + (inOneGame ? " IN A SINGLE GAME" : string.Empty);
    }
    /// <summary>
    /// In one-game mode, a total below max is set and then reset. That leaves previous progress at
    /// the game's value and current at 0. A total at or above max resets first, so previous
    /// progress is 0 and current clamps to max.
    /// </summary>
    protected override void ReportProgress(int progress)
    {
        if (inOneGame)
        {
            if (progress < maxProgress)
            {
                SetProgress(progress);
                ResetProgress();
            }
            else
            {
                ResetProgress();
                SetProgress(progress);
            }
        }
        else
        {
            base.ReportProgress(progress);
        }
    }

    protected abstract string GetCustomDescriptionInOneGame(bool inOneGame);
}
