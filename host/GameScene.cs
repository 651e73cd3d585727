// The GameScene as saved in the editor: the round's controllers, the character, the gum and its ranges, the HUD and the
// blow button; and the gameplay characters (Resources "CharactersGameplay/Character<Name>") that SpineCharacter loads.
using System.Linq;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Components that refer to each other are created first and wired afterwards.
    /// GameplayController is added first so the manager and the listener can take it, and its own
    /// fields are set at the end, once gameplayUI and the listener exist.
    /// </summary>
    private static void GameScene()
    {
        GameObject game = Build.Object("Gameplay");
        GameplayController controller = Build.Add<GameplayController>(game);
        GameSceneManager manager = Build.Add<GameSceneManager>(game, "gameplayController", controller);
        GameplayButtonsListener buttonsListener = Build.Add<GameplayButtonsListener>(game,
            "gameSceneManagerButtonsListener", manager,
            "gameplayControllerButtonsListener", controller);
        game.AddComponent<QuestGameObserver>();

        Build.Object("Background").AddComponent<GameplayBackgoundUI>();
        SpineCharacter character = Build.Object("Character").AddComponent<SpineCharacter>();

        GameObject gumHolder = Build.Object("Gum");
        SkeletonAnimation balloon = Build.Child<SkeletonAnimation>(gumHolder, "Balloon", "skeletonDataAsset", SkeletonData("Gum"));
        // These lengths are what the balloon's animations take when played: 1 for "blow_baloon"
        // and 0.5 for "boom".
        balloon.SetAnimationLength("blow_baloon", 1f);
        balloon.SetAnimationLength("boom", 0.5f);
        GumUI gumUI = Build.Add<GumUI>(gumHolder, "gumHolder", gumHolder.transform, "balloonAnim", balloon);

        GameObject ranges = Build.Object("Ranges");
        // Both normal bounds load the same RangeBound template material, and the perfect range
        // uses the threshold material.
        GumRangesUI gumRangesUI = Build.Add<GumRangesUI>(ranges,
            "normalRangeMin", Build.Child<RangeBound>(ranges, "NormalRangeMin", "templateMaterial", Resources.Load<Material>("Materials/RangeBound")),
            "normalRangeMax", Build.Child<RangeBound>(ranges, "NormalRangeMax", "templateMaterial", Resources.Load<Material>("Materials/RangeBound")),
            "perfectRangeSprite", Build.Child<RangeSprite>(ranges, "PerfectRange", "thresholdMaterial", Resources.Load<Material>("Materials/RangeThreshold")));

        GameObject canvas = Build.Object("GameplayCanvas");
        ScoreUI scoreUI = Build.Child<ScoreUI>(canvas, "Score");
        ComboUI comboUI = Build.Child<ComboUI>(canvas, "Combo",
            "comboColorDefault", Color.white, "amountColorDefault", Color.white);
        CoinsUI coinsUI = Build.Child<CoinsUI>(canvas, "Coins");
        // CoinsUI and FlyingCoinsUI point at each other. CoinsUI is therefore created first, and
        // its fields are set only after the FlyingCoinsUI holding it exists.
        Build.Set(coinsUI, "coinAnim", Animator(Build.Object("CoinIcon", coinsUI.gameObject), ("Bump", 0.3f)),
            "flyingCoins", Build.Child<FlyingCoinsUI>(canvas, "FlyingCoins",
                "coinsUI", coinsUI,
                "coinsPool", CoinsPool(canvas)));
        GameObject qualityInfo = Build.Object("BubbleQualityInfo", canvas);
        // Enumerable.Range(0, 3) gives three objects each, named Good0 to Good2 and Perfect0 to
        // Perfect2, all under BubbleQualityInfo.
        BubbleQualityInfoUI qualityInfoUI = Build.Add<BubbleQualityInfoUI>(qualityInfo,
            "good", Enumerable.Range(0, 3).Select(i => Build.Object("Good" + i, qualityInfo)).ToList(),
            "perfect", Enumerable.Range(0, 3).Select(i => Build.Object("Perfect" + i, qualityInfo)).ToList(),
            "highscore", Build.Object("Highscore", qualityInfo));

        GameObject tutorial = Build.Object("TutorialHand", canvas);
        tutorial.AddComponent<CanvasGroup>();
        GameObject tutorialText = Build.Object("TutorialText", canvas);
        // MicrophoneSensitivity and MicrophoneTutorialText start inactive. The other canvas
        // children start active.
        GameObject microphoneSensitivity = Build.Object("MicrophoneSensitivity", canvas, false);
        microphoneSensitivity.AddComponent<MicrophoneSensitivityChanger>();
        GameObject blowButton = Build.Object("BlowButton", canvas);
        // This ButtonWithPressedState is the one GameHost's "hold" and "release" commands press.
        blowButton.AddComponent<ButtonWithPressedState>();
        Build.Add<GameBlowButtonListener>(blowButton, "gameplayButtonsListener", buttonsListener);

        // The canvas Animator gets no states, while the tutorial Animator gets "Show_NoDelay" with
        // length 1.
        GameplayUI gameplayUI = Build.Add<GameplayUI>(canvas,
            "spineCharacter", character,
            "gumRangesUI", gumRangesUI,
            "gumUI", gumUI,
            "comboUI", comboUI,
            "scoreUI", scoreUI,
            "coinsUI", coinsUI,
            "qualityInfoUI", qualityInfoUI,
            "anim", Animator(canvas),
            "blowButtonObject", blowButton,
            "microphoneSensitivity", microphoneSensitivity,
            "microphoneTutorialText", Build.Object("MicrophoneTutorialText", canvas, false),
            "tutorialAnim", Animator(tutorial, ("Show_NoDelay", 1f)),
            "tutorialTextAnim", Animator(tutorialText),
            "tutorialText", Build.Child<TextMeshProUGUI>(tutorialText, "Text"));

        Build.Set(controller,
            "gumControler", Build.Add<GumController>(game),
            "scoreCounter", Build.Add<ScoreCounter>(game),
            "scenarioGenerator", Build.Add<ScenarioGenerator>(game),
            "gameplayUI", gameplayUI,
            "gameplayButtonsListener", buttonsListener);
        Build.Add<GameSceneInitializer>(Build.Object("GameSceneInitializer"), "manager", manager);
    }

    /// <summary>
    /// Seven characters are registered, each under "CharactersGameplay/Character&lt;Name&gt;". The
    /// builder gets the same "Character&lt;Name&gt;" string, so the object name and its skeleton
    /// data match the path's last part. Each loop pass has its own name variable, so each lambda
    /// builds its own character.
    /// </summary>
    private static void RegisterGamePrefabs()
    {
        foreach (string name in new[] { "Guy", "Granny", "Hipster", "Paker", "Fatty", "Chick", "Chicken" })
        {
            Player.RegisterPrefab("CharactersGameplay/Character" + name, () => GameplayCharacter("Character" + name));
        }
    }

    /// <summary>A gameplay character: a Spine skeleton with the animations SpineCharacter plays and its idle sound events.</summary>
    private static GameObject GameplayCharacter(string name)
    {
        GameObject root = Build.Object(name);
        root.AddComponent<MeshRenderer>();
        SkeletonAnimation skeleton = Build.Add<SkeletonAnimation>(root, "skeletonDataAsset", SkeletonData(name));
        // The idle animations raise their sound event partway through: idle_menu is 3 long with
        // "idle_menu_sound" at 1.5, and idle_gameplay is 2 long with its sound at 1.
        skeleton.SetAnimationLength("idle_menu", 3f, (1.5f, "idle_menu_sound"));
        skeleton.SetAnimationLength("idle_gameplay", 2f, (1f, "idle_gameplay_sound"));
        skeleton.SetAnimationLength("blow", 1f);
        skeleton.SetAnimationLength("fail", 1.5f);
        return root;
    }

    /// <summary>Spine skeleton data with one atlas material, which SpineHelper copies per instance to tint it.</summary>
    private static SkeletonDataAsset SkeletonData(string name)
    {
        // The atlas holds exactly one material, loaded from "Spine/<name>". The skeleton data
        // holds exactly that one atlas.
        AtlasAssetBase atlas = ScriptableObject.CreateInstance<AtlasAssetBase>();
        atlas.materials = new[] { Resources.Load<Material>("Spine/" + name) };
        SkeletonDataAsset data = ScriptableObject.CreateInstance<SkeletonDataAsset>();
        data.atlasAssets = new[] { atlas };
        return data;
    }
}
