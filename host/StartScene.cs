// The StartScene as saved in the editor: the start menu, the quest panel, the coins bar and the start screen's popups.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Builds the start canvas. The manager is built after the popups it holds, and the premium
    /// popup after the manager because it takes the manager as a field, then is set back on it. The
    /// initializer follows, and only then are the quit and VIP popups switched off.
    /// </summary>
    private static void StartScene()
    {
        GameObject canvas = Build.Object("StartCanvas");
        Build.Child<CoinsBarUI>(canvas, "CoinsBar");
        Build.Child<ExperienceBarUI>(canvas, "ExperienceBar");

        StartMenu startMenu = Build.Child<StartMenu>(canvas, "StartMenu");
        // The start menu holds two animators: its own with Hide at 0.3, and TapToPlay with Show at
        // 0.5 and Hide at 0.3.
        Build.Set(startMenu, "anim", Animator(startMenu.gameObject, ("Hide", 0.3f)),
            "tapToPlayAnim", Animator(Build.Object("TapToPlay", startMenu.gameObject), ("Show", 0.5f), ("Hide", 0.3f)));
        BackButton(startMenu.gameObject, startMenu.OnBackButtonQuit);
        QuitPopUp quitPopUp = Build.Child<QuitPopUp>(canvas, "QuitPopUp");
        // Unlike the shop's popups, which are listed one by one, the quit popup's back support
        // sets overrideAllBackButtons.
        Build.Set(BackButton(quitPopUp.gameObject, quitPopUp.OnButtonBack), "overrideAllBackButtons", true);
        Build.Set(startMenu, "quitPopUp", quitPopUp);

        QuestUIDrawer questDrawer = Build.Child<QuestUIDrawer>(canvas, "QuestPanel");
        // The completed quest's clip plays its sound, then fills the bar and claims the reward.
        Animator questAnimator = Animator(questDrawer.gameObject);
        questAnimator.AddState("IsCompleted", 1f, (0.3f, "PlayQuestCompletedSound"), (1f, "AnimSetProgress"));
        // The drawer shows either the current quest or the cooldown; the content toggle shows the required glyphs.
        GameObject questInfo = Build.Object("currentQuestInfo", questDrawer.gameObject);
        GameObject cooldownInfo = Build.Object("cooldownInfo", questDrawer.gameObject);
        ToggleImage toggle = Toggle(questDrawer.gameObject, "QuestContentToggle");
        GameObject selected = Build.Object("toggleContentSelected", toggle.gameObject);
        GameObject deselected = Build.Object("toggleContentDeselected", toggle.gameObject);
        // The character and gum icon arrays each hold the selected copy first and the deselected
        // copy second.
        Build.Set(questDrawer, "anim", questAnimator, "toggleImage", toggle,
            "currentQuestInfo", questInfo,
            "descriptionText", Build.Child<TMPro.TextMeshProUGUI>(questInfo, "descriptionText"),
            "rewardText", Build.Child<TMPro.TextMeshProUGUI>(questInfo, "rewardText"),
            "progressText", Build.Child<TMPro.TextMeshProUGUI>(questInfo, "progressText"),
            "progressFill", Build.Child<Image>(questInfo, "progressFill"),
            "cooldownInfo", cooldownInfo,
            "cooldownTimerText", Build.Child<TMPro.TextMeshProUGUI>(cooldownInfo, "cooldownTimerText"),
            "timerFill", Build.Child<Image>(cooldownInfo, "timerFill"),
            "toggleContentSelected", selected,
            "toggleContentDeselected", deselected,
            "toggleCharacterIcons", new[] { Build.Child<TMPro.TextMeshProUGUI>(selected, "characterIcon"), Build.Child<TMPro.TextMeshProUGUI>(deselected, "characterIcon") },
            "toggleGumIcons", new[] { Build.Child<TMPro.TextMeshProUGUI>(selected, "gumIcon"), Build.Child<TMPro.TextMeshProUGUI>(deselected, "gumIcon") });

        VipPopUp vipPopUp = Build.Child<VipPopUp>(canvas, "VipPopUp");
        SettingsPopUp settingsPopUp = Build.Child<SettingsPopUp>(canvas, "SettingsPopUp");
        Build.Set(settingsPopUp,
            "toggleMusic", Toggle(settingsPopUp.gameObject, "MusicToggle"),
            "toggleSound", Toggle(settingsPopUp.gameObject, "SoundToggle"),
            "toggleMicrophone", Toggle(settingsPopUp.gameObject, "MicrophoneToggle"));
        StartSceneManager manager = Build.Child<StartSceneManager>(canvas, "StartSceneManager",
            "startMenu", startMenu,
            "questDrawer", questDrawer,
            "vipPopUp", vipPopUp,
            "settingsPopUp", settingsPopUp,
            "canvas", canvas);
        // The premium popup and the manager point at each other, so the popup is made with the
        // manager and then set on it.
        PremiumShopPopUp premiumShopPopUp = Build.Child<PremiumShopPopUp>(canvas, "PremiumShopPopUp", "startSceneManager", manager);
        PremiumShopItems(premiumShopPopUp.gameObject);
        Build.Set(manager, "premiumShopPopUp", premiumShopPopUp);
        Build.Add<StartSceneInitializer>(Build.Object("StartSceneInitializer"), "manager", manager);
        // Switched off only here, after the manager and initializer have been wired to the scene.
        quitPopUp.gameObject.SetActive(false);
        vipPopUp.gameObject.SetActive(false);
    }

    /// <summary>
    /// Serves the three settings toggles and the quest content toggle, each given the UI/ToggleOn
    /// and UI/ToggleOff sprites.
    /// </summary>
    private static ToggleImage Toggle(GameObject parent, string name)
    {
        return Build.Child<ToggleImage>(parent, name,
            "on", Resources.Load<Sprite>("UI/ToggleOn"),
            "off", Resources.Load<Sprite>("UI/ToggleOff"));
    }

    /// <summary>The phone's back key on this object presses a button that calls the given method.</summary>
    private static BackButtonSupport BackButton(GameObject parent, UnityEngine.Events.UnityAction onClick)
    {
        Button button = Build.Child<Button>(parent, "BackButton");
        button.onClick.AddListener(onClick);
        // Returns a support with an empty override list; callers that need one set it afterwards,
        // as StartScene does for the quit popup.
        return Build.Add<BackButtonSupport>(parent, "button", button, "overridingBackButtons", new BackButtonSupport[0]);
    }
}
