/*
 * Quest base for conditions checked per event. Analyze adds 1 when AreConditionsFulfilled holds.
 * With inRow set, a failed check resets progress to 0 and maxProgress is fixed at 2, matching the
 * " TWICE IN A ROW" description.
 */
using UnityEngine;

public abstract class BaseQuestInRow<T> : BaseQuest
{
    [SerializeField]
    protected bool inRow;

    protected void Analyze(T data)
    {
        bool conditions = AreConditionsFulfilled(data);

        if (inRow && !conditions)
        {
            ResetProgress();
        }
        else if (conditions)
        {
            ReportProgress(1);
        }
        else
        {
            // Without inRow, a failed check reports 0. This keeps progress but refreshes previous
            // progress.
            ReportProgress(0);
        }
    }

    protected override string GetCustomDescription()
    {
        return GetCustomDescriptionInRow() + (inRow ? " TWICE IN A ROW" : string.Empty);
    }

    protected override void SetMaxProgress()
    {
        if (inRow)
        {
            maxProgress = 2;
        }
        else
        {
            base.SetMaxProgress();
        }
    }

    protected abstract string GetCustomDescriptionInRow();
    protected abstract bool AreConditionsFulfilled(T data);
}
