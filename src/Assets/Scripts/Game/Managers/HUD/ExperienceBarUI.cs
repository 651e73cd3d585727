/*
 * Shows the player's level, a progress bar and experience text from a total experience count. It
 * refreshes on enable and whenever PlayerDataFacade reports a change. The level and per-level
 * thresholds come from StoredDataHelper and the experience settings database, and progress is
 * measured from the start of the current level.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ExperienceBarUI : MonoBehaviour
{
    [SerializeField] private Image fill = default;
    [SerializeField] private TextMeshProUGUI levelText = default;
    [SerializeField] private TextMeshProUGUI expText = default;

    private void Update() {
    }

    void OnEnable()
    {
        Refresh(StoredData.CloudData.Exp);
        PlayerDataFacade.OnExpAmountChanged += Refresh;
    }

    void OnDisable()
    {
        PlayerDataFacade.OnExpAmountChanged -= Refresh;
    }

    public void Refresh(int currentExp)
    {
        SetFill(currentExp);
        SetLevelText(currentExp);
        SetExpText(currentExp);
    }

    private void SetFill(int currentExp)
    {
        int currentLevel = StoredDataHelper.GetLevelForExperienceCount(currentExp);
        int minExp = DBs.ExperienceSettingsDB.GetTotalExpRequiredForLevel(currentLevel);
        int maxExp = DBs.ExperienceSettingsDB.GetTotalExpRequiredForLevel(currentLevel + 1);

        // Fraction of the current level done: thresholds 100 and 250 with 175 exp give 75/150 =
        // 0.5.
        fill.fillAmount = (float)(currentExp - minExp) / (float)(maxExp - minExp);
    }

    private void SetLevelText(int exp)
    {
        int currentLevel = StoredDataHelper.GetLevelForExperienceCount(exp);
        levelText.text = currentLevel.ToString();
    }

    private void SetExpText(int exp)
    {
        // Shows the experience gained within this level over the amount the level needs, e.g.
        // "75/150" for the example above.
        string textPattern = "exp <color=#00B7C2>{0}</color>" + "/{1}";

        int currentLevel = StoredDataHelper.GetLevelForExperienceCount(exp);
        int nextLevel = currentLevel + 1;

        // At max level only the gained amount is shown; IsMaxLevel takes no argument, so it reads
        // stored state rather than the exp passed in.
        if(StoredDataHelper.IsMaxLevel())
        {
            textPattern = "exp <color=#00B7C2>{0}</color>";
            expText.text = string.Format(textPattern, exp - DBs.ExperienceSettingsDB.GetTotalExpRequiredForLevel(currentLevel));
        }
        else
        {
            expText.text = string.Format(textPattern,
                                            exp - DBs.ExperienceSettingsDB.GetTotalExpRequiredForLevel(currentLevel),
                                            DBs.ExperienceSettingsDB.GetTotalExpRequiredForLevel(nextLevel) -
                                                DBs.ExperienceSettingsDB.GetTotalExpRequiredForLevel(currentLevel));
        }
    }
}
