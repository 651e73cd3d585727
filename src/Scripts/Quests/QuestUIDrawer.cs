/*
 * Draws the quest panel: in cooldown mode a countdown and fill, otherwise the current quest's
 * description, reward and an animated progress bar, plus a toggle for the character or gum the
 * quest requires. Each refresh stops all running coroutines and restarts the timer and ad-button
 * polls. Descriptions carry $CHAR=n$ and $GUM=n$ markers; SetDescription swaps them for decoded
 * strings and keeps those strings for SetToggle. Ad-rewarded buttons skip the cooldown or the
 * quest, and a progress fill started with canClaim plays effects and then claims the reward.
 */
using TMPro;
using System;
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using SA.Common.Animation;
using JalvoVio;

public class QuestUIDrawer : MonoBehaviour
{
    [SerializeField] private Animator anim = null;

    [Header("Current Quest")]
    [SerializeField] private GameObject currentQuestInfo = null;
    [SerializeField] private TextMeshProUGUI descriptionText = null;
    [SerializeField] private TextMeshProUGUI rewardText = null;

    [SerializeField] private TextMeshProUGUI progressText = null;
    [SerializeField] private Image progressFill = null;

    [SerializeField] private Button skipQuestButton = null;

    [Header("Toggle Content")]
    [SerializeField] private ToggleImage toggleImage = null;
    [SerializeField] private GameObject toggleContentSelected = null;
    [SerializeField] private GameObject toggleContentDeselected = null;
    [SerializeField] private TextMeshProUGUI[] toggleCharacterIcons = null;
    [SerializeField] private TextMeshProUGUI[] toggleGumIcons = null;
    [SerializeField] private Button skipCooldownButton = null;
    [SerializeField] private GameObject skipDarker = null;

    [Header("Cooldown Info")]
    [SerializeField] private GameObject cooldownInfo = null;
    [SerializeField] private TextMeshProUGUI cooldownTimerText = null;
    [SerializeField] private Image timerFill = null;

    [Header("Anim Stuff")]
    [SerializeField] private GameObject progressBar = null;
    [SerializeField] private GameObject rewardGroup = null;
    [SerializeField] private ParticleSystem progressParticles = null;
    [SerializeField] private ParticleSystem rewardParticles = null;

    /// <summary>
    /// Set by Init; every quest read goes through it.
    /// </summary>
    private IQuestManagerInUI questManager;
    private DateTime questsRegenerationTime;
    /// <summary>
    /// Filled by SetDescription and read by SetToggle; empty means the quest needs no character or
    /// gum.
    /// </summary>
    private string unicodeChararcter = string.Empty;
    private string unicodeGum = string.Empty;

    /// <summary>
    /// Fetched from the manager on each access, so it follows quest changes and is null while no
    /// quest is active.
    /// </summary>
    private IQuestUI quest { get { return questManager.GetQuestUI(); } }
    private bool IsCooldownMode { get { return quest == null || questManager.IsCooldownActive(); } }

    private void Awake()
    {
        // Registers with QuestUIManager's static hooks, paired with the unregister in OnDestroy.
        QuestUIManager.OnUIDrawerSpawned(this);
    }

    private void OnDestroy()
    {
        QuestUIManager.OnUIDrawerDestroyed();
    }

    private void OnEnable()
    {
        // Subscriptions are paired with OnDisable so a disabled drawer gets no selection or
        // experience callbacks.
        DeviceData.OnCharacterSelected += SetToggle;
        DeviceData.OnGumSelected += SetToggle;
        PlayerDataFacade.OnExpAmountChanged += OnExpValueChanged;
    }

    private void OnDisable()
    {
        DeviceData.OnCharacterSelected -= SetToggle;
        DeviceData.OnGumSelected -= SetToggle;
        PlayerDataFacade.OnExpAmountChanged -= OnExpValueChanged;
    }

    public void Init(IQuestManagerInUI questManager)
    {
        this.questManager = questManager;
    }

    public void Hide()
    {
        anim.SetBool("IsShown", false);
        anim.SetBool("IsCompleted", false);
    }

    public void RefreshQuestInfo()
    {
        // Timer, button and fill coroutines are started again below, so without this they would
        // pile up on each refresh.
        StopAllCoroutines();

        if(IsCooldownMode)
        {
            questsRegenerationTime = questManager.GetQuestsRegenerationTime();
            // Clears the quest's character and gum to the NOT_SET value, then re-fires the
            // selection events so listeners update.
            DeviceData.QuestCharacter = -1;
            DeviceData.QuestGum = -1;
            RefreshGumAndCharacter();
            ShowCooldownInfo();
            StartCoroutine(UpdateTimer());
            anim.SetBool("IsCompleted", false);
        }
        else
        {
            ShowQuestInfo();
            anim.SetBool("IsCompleted", quest.IsCompleted());

            // Requirements are applied only when the quest reports IsNew.
            if(quest != null && quest.IsNew())
            {
                SetupQuestRequirements();
                RefreshGumAndCharacter();
            }
        }
        
        // The panel is only shown once the tutorial is completed; before that IsShown is left
        // untouched.
        if(DeviceData.CompletedTutorial)
        {
            anim.SetBool("IsShown", true);
        }

        StartCoroutine(UpdateSkipButtons());
        SetToggle();
    }

    public void OnNewQuestStarted()
    {
        RefreshQuestInfo();
    }

    private void OnExpValueChanged(int exp)
    {
        SetReward();
    }

    public void OnProgressChanged()
    {
        // In cooldown there is no quest bar to update.
        if (!IsCooldownMode)
        {
            if (quest.IsCompleted())
            {
                anim.SetBool("IsCompleted", true);
            }
            else
            {
                anim.SetBool("IsCompleted", false);
                SetProgress();
            }
        }
    }

    public void PlayQuestCompletedSound()
    {
        Singleton<SoundManager>.Instance.PlayQuestCompleted();
    }

    public void PlayNewQuestSound()
    {
        Singleton<SoundManager>.Instance.PlayNewQuest();
    }

    /// <summary>
    /// The only path shown that passes canClaim, which makes the fill end by claiming the reward.
    /// </summary>
    public void AnimSetProgress()
    {
        SetProgress(true);
    }

    private void ShowCooldownInfo()
    {
        cooldownInfo.SetActive(true);
        currentQuestInfo.SetActive(false);
    }

    private void ShowQuestInfo()
    {
        cooldownInfo.SetActive(false);
        currentQuestInfo.SetActive(true);
        SetDescription();
        SetReward();
        SetProgress();
        SetToggle();
    }

    private void SetReward()
    {
        if (quest != null)
        {
            rewardText.text = string.Format("{0}", quest.GetReward());
        }
    }

    private void SetProgress(bool canClaim = false)
    {
        float from = quest.GetPreviousProgressNormalized();
        float to = quest.GetCurrentProgressNormalized();
        int previousProgress = quest.GetPreviousProgress();
        int currentProgress = quest.GetCurrentProgress();
        int maxProgress = quest.GetMaxProgress();
        // Unity cannot start a coroutine on an inactive object, so a hidden panel skips the
        // animation and the bar keeps its old values.
        if(gameObject.activeInHierarchy)
        {
            StartCoroutine(FillProgressBar(from, to, previousProgress, currentProgress, maxProgress, canClaim));
        }
    }

    /// <summary>
    /// Over one second it lerps the fill and the count; the count is truncated, e.g. from 2 to 5 of
    /// 10 at half time shows 3 (3.5). After the loop the final values are written exactly.
    /// </summary>
    private IEnumerator FillProgressBar(float from, float to, int previousProgress, int currentProgress, int maxProgress, bool canClaim)
    {
        float duration = 1f;
        float timer = 0f;
        while(timer <= duration)
        {
            timer += Time.deltaTime;
            progressFill.fillAmount = Mathf.Lerp(from, to, timer / duration);
            progressText.text = string.Format("{0}<size=40>/</size>{1}", (int)Mathf.Lerp(previousProgress, currentProgress, timer / duration), maxProgress);
            yield return null;
        }

        progressFill.fillAmount = to;
        progressText.text = string.Format("{0}<size=40>/</size>{1}", currentProgress, maxProgress);

        // Claim sequence: punch the bar, wait 0.5 s, punch the reward group with five coin sounds
        // staggered by 0.1 s, wait 0.5 s more, then claim.
        if (canClaim)
        {
            SA_iTween.PunchScale(progressBar, Vector3.one * 1.25f, 1);
            progressParticles.Play();

            yield return new WaitForSeconds(0.5f);
            SA_iTween.PunchScale(rewardGroup, Vector3.one * 1.25f, 1);
            rewardParticles.Play();
            Singleton<SoundManager>.Instance.PlayCoinEarned(0);
            Singleton<SoundManager>.Instance.PlayCoinEarned(0.1f);
            Singleton<SoundManager>.Instance.PlayCoinEarned(0.2f);
            Singleton<SoundManager>.Instance.PlayCoinEarned(0.3f);
            Singleton<SoundManager>.Instance.PlayCoinEarned(0.4f);

            yield return new WaitForSeconds(0.5f);
            ClaimReward();
        }
    }

    public void ClaimReward()
    {
        quest.OnRewardClaimed();
        anim.SetBool("IsCompleted", false);
    }

    private void SetDescription()
    {
        string description = quest.GetDescription();
        // GetRequiredID returns NOT_SET when the marker is absent, which the two flags below test.
        int chararcterID = GetRequiredID(description, "CHAR");
        int gumID = GetRequiredID(description, "GUM");
        bool chararcterRequired = chararcterID != QuestManager.NOT_SET;
        bool gumRequired = gumID != QuestManager.NOT_SET;

        // Reset first so a quest without a marker does not keep the previous quest's strings for
        // SetToggle.
        unicodeChararcter = string.Empty;
        unicodeGum = string.Empty;
        if (chararcterRequired)
        {
            int characterIndex = StoredDataHelper.GetCharacterIndex(chararcterID);
            // The character's index, zero-padded to two digits (5 becomes "05"), completes an
            // escape string that DecodeUTF16 turns into the text shown in place of the marker and
            // on the toggle icons.
            unicodeChararcter = CommonMethods.DecodeUTF16("\\U000900" + characterIndex.ToString("D2"));
            description = ReplaceMarker(description, "CHAR", unicodeChararcter);
        }
        if (gumRequired)
        {
            int gumIndex = StoredDataHelper.GetGumIndex(gumID);
            unicodeGum = CommonMethods.DecodeUTF16("\\U000800" + gumIndex.ToString("D2"));
            description = ReplaceMarker(description, "GUM", unicodeGum);
        }

        description = ReplaceFormat(description);
        descriptionText.text = description;
    }

    /// <summary>
    /// The int parameter matches the selection events it is subscribed to and is ignored.
    /// </summary>
    private void SetToggle(int id = 0)
    {
        // Hidden when the quest needs neither character nor gum, or during cooldown.
        if((unicodeChararcter == string.Empty && unicodeGum == string.Empty) || IsCooldownMode)
        {
            toggleImage.gameObject.SetActive(false);
            skipDarker.SetActive(false);
            return;
        }

        skipDarker.SetActive(true);
        toggleImage.gameObject.SetActive(true);
        toggleImage.Set(DeviceData.IsQuestSetupButtonPressed);
        toggleContentSelected.SetActive(DeviceData.IsQuestSetupButtonPressed);
        toggleContentDeselected.SetActive(!DeviceData.IsQuestSetupButtonPressed);

        // All icons are hidden first so that only the required kind is shown below.
        foreach (TextMeshProUGUI characterIconProUGUI in toggleCharacterIcons)
        {
            characterIconProUGUI.gameObject.SetActive(false);
        }

        foreach (TextMeshProUGUI gumIconProUGUI in toggleGumIcons)
        {
            gumIconProUGUI.gameObject.SetActive(false);
        }

        if (unicodeChararcter != string.Empty)
        {
            foreach (TextMeshProUGUI characterIconProUGUI in toggleCharacterIcons)
            {
                characterIconProUGUI.gameObject.SetActive(true);
                characterIconProUGUI.text = unicodeChararcter;
            }
        }
        if (unicodeGum != string.Empty)
        {
            foreach (TextMeshProUGUI gumIconProUGUI in toggleGumIcons)
            {
                gumIconProUGUI.gameObject.SetActive(true);
                gumIconProUGUI.text = unicodeGum;
            }
        }
    }

    public void OnSetRequiredContentButtonClicked()
    {
        // Flips the persisted flag; turning it off only changes the toggle, since
        // SetupQuestRequirements acts only while the flag is on.
        DeviceData.IsQuestSetupButtonPressed = !DeviceData.IsQuestSetupButtonPressed;
        SetupQuestRequirements();
        RefreshGumAndCharacter();
        SetToggle();

        SelbeDor.Onboarding.Milestones.QuestContentPickerUsed.LogEvent();
    }

    private void SetupQuestRequirements()
    {
        if (DeviceData.IsQuestSetupButtonPressed)
        {
            quest.SetRequiredContent();

            // A fixed quest character turns off random character selection.
            if (DeviceData.QuestCharacter != QuestManager.NOT_SET)
            {
                DeviceData.IsRandomCharacter = false;
            }
        }
    }

    private void RefreshGumAndCharacter()
    {
        // Invokes the selection events directly with the current selections so every listener,
        // including SetToggle here, re-reads them.
        DeviceData.OnCharacterSelected(DeviceData.SelectedCharacter);
        DeviceData.OnGumSelected(DeviceData.SelectedGum);
    }

    public void OnSkipCooldownButtonClicked()
    {
        // The skip happens only in the callback, and only when the video was fully watched.
        Singleton<AdAdapter>.Instance.ShowRewardedVideo(OnSkipCooldownRewardedVideoEnded);
    }

    private void OnSkipCooldownRewardedVideoEnded(bool wasFullyWatched)
    {
        if(wasFullyWatched)
        {
            questManager.SkipCooldown();
        }
    }

    public void OnSkipQuestButtonClicked()
    {
        Singleton<AdAdapter>.Instance.ShowRewardedVideo(OnSkipQuestRewardedVideoEnded);
    }

    private void OnSkipQuestRewardedVideoEnded(bool wasFullyWatched)
    {
        if (wasFullyWatched)
        {
            quest.SkipQuest();
        }
    }

    /// <summary>
    /// Runs until the next refresh stops it or the object is disabled.
    /// </summary>
    private IEnumerator UpdateTimer()
    {
        while (true)
        {
            TimeSpan timeLeft = questsRegenerationTime - DateTime.Now;
            // Hours is the hours component, so above an hour it shows h and min, otherwise min and
            // sec.
            if (timeLeft.Hours > 0)
            {
                cooldownTimerText.text = string.Format("Time Left: {0:D2} h {1:D2} min", timeLeft.Hours, timeLeft.Minutes);
            }
            else
            {
                cooldownTimerText.text = string.Format("Time Left: {0:D2} min {1:D2} sec", timeLeft.Minutes, timeLeft.Seconds);
            }

            double allSeconds = questManager.GetCooldownInSeconds();
            double secondsLeft = (questManager.GetQuestsRegenerationTime() - DateTime.Now).TotalSeconds;
            // Fill grows as time runs out: a 600 s cooldown with 150 s left gives 0.75; Lerp
            // clamps, so an overdue time keeps it at 1.
            timerFill.fillAmount = Mathf.Lerp(0, 1, 1 - ((float)(secondsLeft / allSeconds)));

            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// Polls ad availability each second; both skip buttons share it.
    /// </summary>
    private IEnumerator UpdateSkipButtons()
    {
        bool isAvailable = false;
        while (true)
        {
            isAvailable = Singleton<AdAdapter>.Instance.IsRewardedVideoReady();
            skipQuestButton.interactable = isAvailable;
            skipCooldownButton.interactable = isAvailable;

            yield return new WaitForSeconds(1);
        }
    }

    #region Helpers

    // Returns ID for given in description marker, marker in format $CHAR=123$ 
    public int GetRequiredID(string description, string marker)
    {
        // Built for marker CHAR, the pattern matches a whole line containing $CHAR=digits$ and
        // captures the digits, so "SCORE $CHAR=7$" gives 7. The greedy leading .* makes the last
        // such marker on a line win, and a digit run beyond int range makes int.Parse throw.
        string textBetweenMarkersPattern = string.Format(".*" + "\\" + "$" + "{0}" + "=(" + "\\" + "d" + "+)" + "\\" + "$" + ".*", marker);
        MatchCollection matches = Regex.Matches(description, textBetweenMarkersPattern);
        if (matches.Count > 0 && matches[0].Groups.Count >= 2)
        {
            return int.Parse(matches[0].Groups[1].Value);
        }
        else
        {
            return QuestManager.NOT_SET;
        }
    }

    // Replaces given marker in format $CHAR=123$ with replacement
    private string ReplaceMarker(string input, string marker, string replacement)
    {
        string pattern = string.Format("\\" + "$" + "{0}" + "=(" + "\\" + "d" + "+)" + "\\" + "$", marker);
        // Replaces every occurrence of the marker, whatever its digits, by the replacement.
        return Regex.Replace(input, pattern, replacement);
    }

    private string ReplaceFormat(string input)
    {
        // Expands the custom format tags into TextMeshPro rich-text size, colour and bold tags.
        input = input.Replace("<format>", "<size=80><color=#008099><b>");
        input = input.Replace("</format>", "</size></color></b>");

        return input;
    }

    #endregion
}
