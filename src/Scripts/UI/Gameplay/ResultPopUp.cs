/*
 * Fills and animates the game-over results panel from a GameplayState. Show stores the state and
 * shrinks the exp bar and reward box to zero scale. It then writes coins, longest combo, perfects,
 * the score title layout and the VIP badge at once. The public AnimScore, AnimExpBar and
 * AnimReward later read the stored state and the isLevelUpReward flag set during Show, so Show
 * must run before them. The round's experience is its balloon count, subtracted from the stored
 * total Exp to get the value before play.
 */
using System.Collections;
using TMPro;
using SA.Common.Animation;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Immediately appears on case of gameover. Show the player's results : score, coins and perfects.
/// </summary>
public class ResultPopUp : MonoBehaviour
{
	[SerializeField]
	private GameObject vipBadge;
	[SerializeField]
	private GameObject barArea;
	[SerializeField]
	private GameObject expBar;
	[SerializeField]
	private GameObject rewardBox;
	[SerializeField]
	private TextMeshProUGUI highscoreText;
	[SerializeField]
	private TextMeshProUGUI scoreTitleText;
	[SerializeField]
	private TextMeshProUGUI scoreText;
	[SerializeField]
	private TextMeshProUGUI comboText;
	[SerializeField]
	private TextMeshProUGUI perfectsText;
	[SerializeField]
	private TextMeshProUGUI coinsText;
	[SerializeField]
	private TextMeshProUGUI levelText;
	[SerializeField]
	private TextMeshProUGUI expText;
	[SerializeField]
	private Image expFillOld;
	[SerializeField]
	private Image expFillNew;
	[SerializeField]
	private GameObject levelCircle;
	[SerializeField]
	private ParticleSystem levelUpParticlesExp;
	[SerializeField]
	private ParticleSystem rewardParticlesNormal;
	[SerializeField]
	private ParticleSystem rewardParticlesLevelUp;

    /// <summary>
    /// The gameplay results, given by the gameplay state to display.
    /// </summary>
    private GameplayState gameplayState;
	/// <summary>
	/// Assigned nowhere in the code here.
	/// </summary>
	private Color endColor;
	/// <summary>
	/// Set by GetLevelUpReward during Show and read by SetGameplayResults for the coin text scale
	/// and by AnimReward to choose particles and sounds.
	/// </summary>
	private bool isLevelUpReward; 

	/// <summary>
	/// Stops the music when the game over pop up is disabled.
	/// </summary>
	private void OnDisable ()
	{
		Singleton<SoundManager>.Instance.StopResultsPopupAnim1();
	}

    public void Show(GameplayState gameplayState)
    {
        // Kept for the later Anim* calls and coroutines, which all read the results from this
        // field.
        this.gameplayState = gameplayState;

        this.gameObject.SetActive(true);

		// Both boxes start invisible at zero scale so AnimExpBar and AnimReward can grow them to
		// full size with ScaleTo.
		expBar.transform.localScale = Vector3.zero;
		rewardBox.transform.localScale = Vector3.zero;

        SetGameplayResults();

		Singleton<SoundManager>.Instance.PlayResultsPopupAnim2();
	}

	/// <summary>
	/// Sets the gameplay results in the texts.
	/// </summary>
	private void SetGameplayResults()
	{
		int oldCoins = gameplayState.Coins;
		// GetLevelUpReward runs inside this expression before the next line reads isLevelUpReward,
		// so the flag is current when the scale is chosen. The coins shown include any level-up
		// reward. For example, 40 coins with a 100-coin reward shows 140.
		coinsText.text = (gameplayState.Coins + GetLevelUpReward()).ToString();
		coinsText.transform.localScale = isLevelUpReward ? Vector3.one * 1.3f : Vector3.one;
		comboText.text = string.Format("X{0}", gameplayState.LongestCombo);
		perfectsText.text = gameplayState.Perfects.ToString();
		SetScoreInfo();
		SetVipBadge();
	}

    private int GetLevelUpReward()
    {
        isLevelUpReward = false;
        int coinReward = 0;

        // Stored Exp already includes this round, so subtracting the balloons gives the total
        // before play. For example, Exp 120 and 30 balloons gives 90 before. If 90 is level 2 and
        // 120 is level 3, the reward covers levels 2 to 3 and the flag is set.
        int levelBeforePlay = StoredDataHelper.GetLevelForExperienceCount(StoredData.CloudData.Exp - gameplayState.Balloons);
        int levelAfterPlay = StoredDataHelper.GetLevelForExperienceCount(StoredData.CloudData.Exp);

        if (levelAfterPlay > levelBeforePlay)
        {
            coinReward += StoredDataHelper.GetLevelUpCoinReward(levelBeforePlay, levelAfterPlay);
            isLevelUpReward = true;
        }

        return coinReward;
    }

    private void SetScoreInfo()
	{
		// A new high score hides the separate high-score line and moves the title and score to a
		// different layout, with a larger score.
		if (gameplayState.WasNewHighScore)
		{
			scoreTitleText.text = "NEW HIGH SCORE!";
			highscoreText.gameObject.SetActive(false);
			scoreTitleText.rectTransform.anchoredPosition = new Vector2(0, -275);
			scoreText.rectTransform.anchoredPosition = new Vector2(0, -480);
			scoreText.transform.localScale = Vector3.one * 1.15f;
		}
		else
		{
			scoreTitleText.text = "SCORE :";
			highscoreText.gameObject.SetActive(true);
			highscoreText.text = string.Format(
				"HIGH SCORE: <size=80><b>{0}</b></size>",
				StoredData.CloudData.HighScore);
			scoreTitleText.rectTransform.anchoredPosition = new Vector2(0, -350);
			scoreText.rectTransform.anchoredPosition = new Vector2(0, -515);
			scoreText.transform.localScale = Vector3.one;
		}
		// Whichever branch ran, the score text is emptied and left at zero scale so that
		// TweenScore can grow it and count it up from nothing.
		scoreText.transform.localScale = Vector3.zero;
		scoreText.text = string.Empty;
	}

    private void SetVipBadge()
    {
        if (StoredDataHelper.IsVip())
        {
            vipBadge.SetActive(true);
        }
        else
        {
            vipBadge.SetActive(false);
        }
    }

    public void AnimScore()
    {
		StartCoroutine(TweenScore());
	}

	public void AnimExpBar()
	{
		// Grows the bar to full size in 0.25 s, and a punch in scale and rotation starts on top of
		// that growth.
		SA_iTween.ScaleTo(expBar, SA_iTween.Hash("time", 0.25f, "x", 1f, "y", 1f));
		SA_iTween.PunchScale(expBar, SA_iTween.Hash("delay", 0.15f, "time", 1.75f, "x", 1.25f, "y", 1.25f));
		SA_iTween.PunchRotation(expBar, SA_iTween.Hash("time", 2f,"z", 25f));

		// Same before-play value as in GetLevelUpReward: stored Exp minus this round's balloons.
		int expBeforeAdding = StoredData.CloudData.Exp - gameplayState.Balloons;
		int expAfterAdding = StoredData.CloudData.Exp;
		SetLevelText(expBeforeAdding);
		SetFill(expBeforeAdding, expAfterAdding);
		SetExpText(expBeforeAdding, expAfterAdding);
	}

	public void AnimReward()
	{
		SA_iTween.ScaleTo(rewardBox, SA_iTween.Hash("time", 0.25f, "x", 1f, "y", 1f));
		SA_iTween.PunchScale(rewardBox, SA_iTween.Hash("delay", 0.15f, "time", 1.75f, "x", 1.15f, "y", 1.15f));
		SA_iTween.PunchRotation(rewardBox, SA_iTween.Hash("time", 2f, "z", -15f));

		// A level-up plays its own particles and three coin sounds with arguments 0.5, 0.6 and
		// 0.7. Otherwise only the normal particles play.
		if (isLevelUpReward)
		{
			rewardParticlesLevelUp.Play();
			Singleton<SoundManager>.Instance.PlayCoinEarned(0.5f);
			Singleton<SoundManager>.Instance.PlayCoinEarned(0.6f);
			Singleton<SoundManager>.Instance.PlayCoinEarned(0.7f);
		}
		else
		{
			rewardParticlesNormal.Play();
		}
	}

	private IEnumerator TweenScore()
	{
		scoreText.text = "0";
		// The count-up runs in 0.05 s steps over 0.75 s, about 15 updates. For a target of 300,
		// the first step gives floor(Lerp(0, 300, 0.0667)) = 20.
		float duration = 0.75f;
		float timer = 0.0f;
		float interval = 0.05f;
		int targetScore = gameplayState.Score;

		// The first 10% of the duration shrinks the text to half size, then the remaining 90%
		// grows it back to full.
		SA_iTween.ScaleTo(scoreText.gameObject, SA_iTween.Hash("time", duration *0.1f, "x", 0.5f, "y", 0.5f));
		SA_iTween.ScaleTo(scoreText.gameObject, SA_iTween.Hash("time", duration *0.9f, "delay", duration * 0.1f,
			"x", 1f, "y", 1f));

		int score = 0;
		int previousScore = -1;
		string scoreFormat = "{0}";
		if (gameplayState.WasNewHighScore)
		{
			// A new high score wraps each shown number in a larger size tag.
			scoreFormat = "<size=380>{0}</size>";
		}
		Singleton<SoundManager>.Instance.PlayResultsPopupAnim1();
		while (timer < duration)
		{
			timer += interval;
			score = Mathf.FloorToInt(Mathf.Lerp(0, targetScore, timer / duration));
			// The text is rebuilt only when the floored value changes, which saves work for small
			// targets. For a target of 0, only "0" is ever shown.
			if (score != previousScore)
			{
				scoreText.text = string.Format(scoreFormat, score);
			}
			previousScore = score;
			yield return new WaitForSeconds(interval);
		}
		Singleton<SoundManager>.Instance.StopResultsPopupAnim1();
		Singleton<SoundManager>.Instance.PlayResultsPopupAnim3();
		// The loop can stop short of the exact target because of float steps, so the final value
		// is written here.
		scoreText.text = string.Format(scoreFormat, targetScore);

		float punchScale = 1.5f;
		SA_iTween.PunchScale(barArea, SA_iTween.Hash("time", 2f, "x", punchScale, "y", punchScale));
		SA_iTween.PunchScale(scoreText.gameObject, SA_iTween.Hash("time", 2f, "x", punchScale, "y", punchScale));
	}

	private void SetLevelText(int exp)
	{
		int currentLevel = StoredDataHelper.GetLevelForExperienceCount(exp);
		levelText.text = currentLevel.ToString();
	}

	private void SetFill(int expBeforeAdding, int expAfterAdding)
	{
		int levelOld = StoredDataHelper.GetLevelForExperienceCount(expBeforeAdding);
		int levelNew = StoredDataHelper.GetLevelForExperienceCount(expAfterAdding);

		int beforeRequiredExp = DBs.ExperienceSettingsDB.GetTotalExpRequiredForLevel(levelOld);
		// Both fill amounts are fractions of the old level's span. With thresholds 100 and 200,
		// exp 150 before and 230 after gives 0.5 old and 1.3 new.
		int afterRequiredExp = DBs.ExperienceSettingsDB.GetTotalExpRequiredForLevel(levelOld + 1);

		float fillAmountNew = (float)(expAfterAdding - beforeRequiredExp) / (float)(afterRequiredExp - beforeRequiredExp);

		float fillAmountOld = (float)(expBeforeAdding - beforeRequiredExp) / (float)(afterRequiredExp - beforeRequiredExp);

		StartCoroutine(FillExpAnim(fillAmountOld, fillAmountNew));
	}

	private IEnumerator FillExpAnim(float oldFillAmount, float newFillAmount)
	{
		float fillTime = 0.25f;
		float timer = 0.0f;
		float delay = 1f;
		// The old layer holds the before amount while the new layer starts equal to it and grows
		// after the delay, so the gained part appears as a separate fill.
		expFillOld.fillAmount = oldFillAmount;
		expFillNew.fillAmount = oldFillAmount;
		// The one-second delay and 0.25 s fill match ExpTextAnim, so the bar and the number move
		// together.
		yield return new WaitForSeconds(delay);
		while (timer < fillTime)
		{
			timer += Time.deltaTime;
			expFillNew.fillAmount = Mathf.Lerp(oldFillAmount, newFillAmount, (timer / fillTime));
			yield return null;
		}
		expFillNew.fillAmount = newFillAmount;

		// The level text changes to the level at the current Exp only after the fill, so a
		// level-up shows once the bar has finished.
		SetLevelText(StoredData.CloudData.Exp);
		// A fill of 1 or more means the round reached the next level's threshold, which triggers
		// the circle punch and particles.
		if (newFillAmount >= 1)
		{
			SA_iTween.PunchScale(levelCircle, Vector3.one * 1.25f, 1f);
			levelUpParticlesExp.Play();
		}
	}

	private void SetExpText(int expBeforeAdding, int expAfterAdding)
	{
		int level = StoredDataHelper.GetLevelForExperienceCount(expBeforeAdding);
		int availableExp = expAfterAdding - DBs.ExperienceSettingsDB.GetTotalExpRequiredForLevel(level);
		int oldExp = expBeforeAdding - DBs.ExperienceSettingsDB.GetTotalExpRequiredForLevel(level);
		// maxExp is the width of the level's exp span. oldExp and availableExp are offsets into
		// that span, counted from the level's start threshold.
		int maxExp = DBs.ExperienceSettingsDB.GetTotalExpRequiredForLevel(level + 1) - DBs.ExperienceSettingsDB.GetTotalExpRequiredForLevel(level);

		StartCoroutine(ExpTextAnim(oldExp, availableExp, maxExp));
	}

	private IEnumerator ExpTextAnim(int oldExp, int newExp, int maxExp)
	{
		bool isMaxLevel = StoredDataHelper.IsMaxLevel();
		if (!isMaxLevel)
		{
			// Below max level the shown gain is capped at the span. For example, old 50, available
			// 130 and max 100 gives a final "100/100".
			newExp = Mathf.Clamp(newExp, 0, maxExp);
		}

		float fillTime = 0.25f;
		float timer = 0.0f;
		float delay = 1f;
		string expFormat = "exp <color=#00B7C2>{0}</color>/{1}";
		if (isMaxLevel)
		{
			// At max level the "/max" part is dropped and the gain is not clamped.
			expFormat = "exp <color=#00B7C2>{0}</color>";
		}
		expText.text = string.Format(expFormat, oldExp, maxExp);
		yield return new WaitForSeconds(delay);
		while (timer < fillTime)
        {
			timer += Time.deltaTime;
			expText.text = string.Format(expFormat, (int)Mathf.Lerp(oldExp, newExp, timer / fillTime), maxExp);
			yield return null;
		}
		expText.text = string.Format(expFormat, newExp, maxExp);
	}
}
