// The ShopScene as saved in the editor: the shop's tabs with a pack per world, and its popups.
using System;
using System.Collections.Generic;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Builds the shop canvas in an order where each field is set only after its target exists. The
    /// manager and the three contents come first, then the loader that fills them, then the popups.
    /// The shop's back support is wired only once every popup's back support exists. The manager's
    /// fields follow, and last comes the initializer that is handed the finished manager.
    /// </summary>
    private static void ShopScene()
    {
        GameObject canvas = Build.Object("ShopCanvas");
        // The manager is created early because ShopTabs and both shop popups take it as a field;
        // its own fields are filled at the end, once everything they point at has been built.
        ShopSceneManager manager = Build.Child<ShopSceneManager>(canvas, "ShopSceneManager");
        // The shop's back key comes before the popups' so that, on the frame a popup takes the key, the shop still sees that popup open.
        BackButtonSupport shopBack = Build.Add<BackButtonSupport>(canvas);

        GameObject tabBar = Build.Object("ShopTabs", canvas);
        // Each of the two arrays has three entries in the gums, characters, worlds order that the
        // contents array given to the manager below also uses.
        ShopTabs tabs = Build.Add<ShopTabs>(tabBar, "shopSceneMananger", manager,
            "titles", new[]
            {
                Build.Child<TextMeshProUGUI>(tabBar, "GumsTitle", "m_Text", "GUMS"),
                Build.Child<TextMeshProUGUI>(tabBar, "CharactersTitle", "m_Text", "CHARACTERS"),
                Build.Child<TextMeshProUGUI>(tabBar, "WorldsTitle", "m_Text", "WORLDS"),
            },
            "tabPositions", new[] { -360f, 0f, 360f });

        // The tabs' contents in the order the code counts them: 0 gums, 1 characters, 2 worlds.
        ShopContentGums contentGums = Build.Child<ShopContentGums>(canvas, "GumsContent");
        ShopContentCharacters contentCharacters = Build.Child<ShopContentCharacters>(canvas, "CharactersContent");
        ShopContentWorlds contentWorlds = Build.Child<ShopContentWorlds>(canvas, "WorldsContent");

        // The editor's ShopDataLoader put one pack per world into each tab.
        Build.Add<ShopDataLoader>(canvas,
            "gumPackPrefab", Resources.Load<ShopGumPack>("ShopGumPack"),
            "characterPackPrefab", Resources.Load<ShopCharacterPack>("ShopCharacterPack"),
            "worldPrefab", Resources.Load<ShopWorld>("ShopWorld"),
            "gumPacksParent", Build.Object("GumPacks", contentGums.gameObject).transform,
            "charaterPacksParent", Build.Object("CharacterPacks", contentCharacters.gameObject).transform,
            "worldPacksParent", Build.Object("WorldPacks", contentWorlds.gameObject).transform,
            "contentGums", contentGums,
            "contentCharacters", contentCharacters,
            "contentWorlds", contentWorlds).LoadShopData();

        // The same button is later given to shopBack, so the phone's back key and a tap on it
        // reach OnBackButtonClicked alike.
        Button backButton = Build.Child<Button>(canvas, "BackButton");
        backButton.onClick.AddListener(manager.OnBackButtonClicked);
        // The home button calls the same manager handler as the back button, and both are handed
        // to the manager as its closeButtons.
        Button homeButton = Build.Child<Button>(canvas, "HomeButton");
        homeButton.onClick.AddListener(manager.OnBackButtonClicked);

        // Popups, hidden until the shop shows them.
        ShopGumInfoPopUp gumInfoPopUp = Build.Add<ShopGumInfoPopUp>(Build.Object("ShopGumInfoPopUp", canvas, false));
        // Five stat rows, each built by ShopStatRowWithPoints with seven points; the field
        // statRowCash gets the row named Coins.
        Build.Set(gumInfoPopUp,
            "statRowPoints", ShopStatRowWithPoints(gumInfoPopUp.gameObject, "Points"),
            "statRowSpeed", ShopStatRowWithPoints(gumInfoPopUp.gameObject, "Speed"),
            "statRowPerfect", ShopStatRowWithPoints(gumInfoPopUp.gameObject, "Perfect"),
            "statRowRange", ShopStatRowWithPoints(gumInfoPopUp.gameObject, "Range"),
            "statRowCash", ShopStatRowWithPoints(gumInfoPopUp.gameObject, "Coins"),
            "gumStatsHeader", Build.Child<GumStatsHeader>(gumInfoPopUp.gameObject, "GumStatsHeader"),
            "anim", Animator(gumInfoPopUp.gameObject, ("NoFadeIn", 0.3f)));
        // The gum info popup's back key hides it straight through Hide; this support is one of the
        // four later listed as overriding the shop's.
        BackButtonSupport gumInfoBack = BackButton(gumInfoPopUp.gameObject, gumInfoPopUp.Hide);

        ShopGumRandomizerPopUp randomizer = Build.Add<ShopGumRandomizerPopUp>(Build.Object("ShopGumRandomizerPopUp", canvas, false));
        // The fade button closes the randomizer through OnButtonClose and is also the button its
        // back support presses, so a back press and a tap on the fade close it the same way.
        Button fadeButton = Build.Child<Button>(randomizer.gameObject, "FadeButton");
        fadeButton.onClick.AddListener(randomizer.OnButtonClose);
        // The four reward ball colours are Unity's red, green, blue and yellow, the last two
        // written out as their component values.
        Build.Set(randomizer,
            "contentGums", contentGums,
            "anim", Animator(randomizer.gameObject, ("Randomize", 6f)),
            "normalPriceText", Build.Child<TextMeshProUGUI>(randomizer.gameObject, "NormalPrice"),
            "normalButton", Build.Child<ButtonStateController>(randomizer.gameObject, "NormalButton"),
            "videoPriceText", Build.Child<TextMeshProUGUI>(randomizer.gameObject, "VideoPrice"),
            "videoButton", Build.Child<ButtonStateController>(randomizer.gameObject, "VideoButton"),
            "rewardBallColors", new List<Color> { Color.red, Color.green, new Color(0f, 0f, 1f), new Color(1f, 0.92f, 0.016f) },
            "fadeButton", fadeButton);
        // Built by hand rather than through BackButton because it reuses the fade button instead
        // of adding a new BackButton child.
        BackButtonSupport randomizerBack = Build.Add<BackButtonSupport>(randomizer.gameObject, "button", fadeButton, "overridingBackButtons", new BackButtonSupport[0]);
        // The gums content needs both popups, so it is filled only after both exist.
        Build.Set(contentGums, "gumInfoPopUp", gumInfoPopUp, "gumRandomizerPopUp", randomizer);

        Build.Set(contentCharacters, "characterUnlockAnim", CharacterUnlockAnim(Build.Object("CharacterUnlockAnim", canvas, false)));

        // Both shop popups get the manager, and their back keys call their own OnButtonClose.
        VipPopUp vipPopUp = Build.Add<VipPopUp>(Build.Object("VipPopUp", canvas, false), "shopSceneManager", manager);
        BackButtonSupport vipBack = BackButton(vipPopUp.gameObject, vipPopUp.OnButtonClose);
        PremiumShopPopUp premiumShopPopUp = Build.Add<PremiumShopPopUp>(Build.Object("PremiumShopPopUp", canvas, false), "shopSceneManager", manager);
        // Adds one item per InAppProduct value to the premium popup.
        PremiumShopItems(premiumShopPopUp.gameObject);
        BackButtonSupport premiumBack = BackButton(premiumShopPopUp.gameObject, premiumShopPopUp.OnButtonClose);
        // The override list holds the four popup supports built above; the character unlock
        // animation has no back support and is not in it.
        Build.Set(shopBack, "button", backButton, "overridingBackButtons", new[] { gumInfoBack, randomizerBack, vipBack, premiumBack });

        // The contents array keeps the 0 gums, 1 characters, 2 worlds order; the new content
        // indicator sits on the tab bar, while the observer sits on the manager's object.
        Build.Set(manager,
            "coinBalanceText", Build.Child<TextMeshProUGUI>(canvas, "CoinBalance"),
            "tabs", tabs,
            "contents", new ShopContent[] { contentGums, contentCharacters, contentWorlds },
            "newContentObserver", Build.Add<AvailalbleNewContentObserver>(manager.gameObject),
            "newContentIndicator", Build.Add<NewContentIndicator>(tabBar),
            "premiumStore", premiumShopPopUp,
            "vipPopup", vipPopUp,
            "anim", Animator(canvas, ("Hide", 0.35f)),
            "closeButtons", new[] { backButton, homeButton },
            "canvas", canvas);
        // The initializer is on its own root object and is added last, so the manager it receives
        // already has all its fields.
        Build.Add<ShopSceneInitializer>(Build.Object("ShopSceneInitializer"), "manager", manager);
    }

    /// <summary>The premium shop's list: an item for each in-app product.</summary>
    private static void PremiumShopItems(GameObject popup)
    {
        // Enum.GetValues walks the enum's values in the order of their underlying numbers, and
        // each item object is named after its value.
        foreach (InAppProduct product in Enum.GetValues(typeof(InAppProduct)))
        {
            GameObject item = Build.Object(product.ToString(), popup);
            // A BuyButton is listed for when the product is available and a Bought marker for when
            // it is not.
            Build.Add<InAppItemUI>(item, "product", product,
                "objectsToEnableWhenAvailable", new List<GameObject> { Build.Object("BuyButton", item) },
                "objectsToEnableWhenUnavailable", new List<GameObject> { Build.Object("Bought", item) });
        }
    }

    /// <summary>
    /// Builds one stat row named for its stat, with points Point0 to Point6, each having an Outline
    /// image, plus the normal and worse sprites and a Glow image's rect.
    /// </summary>
    private static ShopStatRow ShopStatRowWithPoints(GameObject parent, string name)
    {
        GameObject row = Build.Object(name, parent);
        var points = new GumStatUI[7];
        for (int i = 0; i < points.Length; i++)
        {
            GameObject point = Build.Object("Point" + i, row);
            points[i] = Build.Add<GumStatUI>(point, "outline", Build.Child<Image>(point, "Outline").gameObject);
        }
        return Build.Add<ShopStatRow>(row, "statPoints", points,
            "normalStatImage", Resources.Load<Sprite>("Shop/StatNormal"),
            "worstStatImage", Resources.Load<Sprite>("Shop/StatWorse"),
            "glow", Build.Child<Image>(row, "Glow").rectTransform);
    }

    /// <summary>
    /// The three pack names registered here are the same ones ShopScene passes to Resources.Load
    /// for the loader's prefabs.
    /// </summary>
    private static void RegisterShopPrefabs()
    {
        // The pack prefabs the editor's ShopDataLoader instantiated per world.
        Player.RegisterPrefab("ShopGumPack", () =>
        {
            GameObject pack = Build.Object("ShopGumPack");
            // A gum pack has six tappable gum slots and a lock panel.
            ShopLockedInfo(Build.Add<ShopGumPack>(pack, "gums", ShopGumSlots(pack)));
            return pack;
        });
        Player.RegisterPrefab("ShopCharacterPack", () =>
        {
            GameObject pack = Build.Object("ShopCharacterPack");
            // A character pack has three character slots, Character0 to Character2, and a lock
            // panel.
            ShopLockedInfo(Build.Add<ShopCharacterPack>(pack, "characters", new[] { ShopCharacterSlot(pack, "Character0"), ShopCharacterSlot(pack, "Character1"), ShopCharacterSlot(pack, "Character2") }));
            return pack;
        });
        Player.RegisterPrefab("ShopWorld", () =>
        {
            GameObject world = Build.Object("ShopWorld");
            // A world has three character slots and six gum slots built with tappable false, plus
            // a lock panel.
            ShopLockedInfo(Build.Add<ShopWorld>(world, "characters", new[] { ShopCharacterSlot(world, "Character0"), ShopCharacterSlot(world, "Character1"), ShopCharacterSlot(world, "Character2") },
                "gums", ShopGumSlots(world, false)));
            return world;
        });

        // The shop's Spine characters, loaded by name; Boxer is the offers' fallback.
        foreach (string characterName in new[] { "Guy", "Granny", "Hipster", "Paker", "Fatty", "Chick", "Boxer" })
        {
            // For example Boxer registers the path CharactersCanvas/CharacterBoxer and loads the
            // skeleton data named CharacterBoxer.
            string path = "CharactersCanvas/Character" + characterName;
            // In C# 5 and later the foreach variable is new on each pass, so each lambda builds
            // its own character rather than the last one.
            Player.RegisterPrefab(path, () =>
            {
                SkeletonGraphic skeleton = Build.Add<SkeletonGraphic>(Build.Object("Character" + characterName), "skeletonDataAsset", SkeletonData("Character" + characterName));
                skeleton.SetAnimationLength("idle_menu", 2f);
                return skeleton.gameObject;
            });
        }
    }

    /// <summary>The six gum slots; on the world tab they are only shown (no button), so they take no taps.</summary>
    private static ShopGum[] ShopGumSlots(GameObject parent, bool tappable = true)
    {
        var gums = new ShopGum[6];
        for (int i = 0; i < gums.Length; i++)
        {
            gums[i] = Build.Child<ShopGum>(parent, "Gum" + i, "spriteLocked", Resources.Load<Sprite>("Shop/GumLocked"));
            // Turning off the slot component is how a slot is kept from taking taps; the object
            // itself stays.
            gums[i].enabled = tappable;
        }
        return gums;
    }

    /// <summary>
    /// The price and buy button sit inside Locked, while the Spine model sits beside Locked.
    /// </summary>
    private static ShopCharacter ShopCharacterSlot(GameObject parent, string name)
    {
        GameObject character = Build.Object(name, parent);
        GameObject locked = Build.Object("Locked", character);
        return Build.Add<ShopCharacter>(character,
            "locked", locked,
            "priceText", Build.Child<TextMeshProUGUI>(locked, "Price"),
            "buttonStateControllner", Build.Child<ButtonStateController>(locked, "BuyButton"),
            "spineCharacterModel", Build.Child<ShopSpineCharacter>(character, "SpineCharacter"));
    }

    /// <summary>The lock panel of a pack: the required level and the "or complete" text show inside it.</summary>
    private static void ShopLockedInfo(Component pack)
    {
        // Takes any Component so it serves all three pack types, setting the same three fields by
        // name on whichever one it is given.
        GameObject lockedInfo = Build.Object("LockedInfo", pack.gameObject);
        Build.Set(pack, "lockedInfo", lockedInfo,
            "requiredLevelText", Build.Child<TextMeshProUGUI>(lockedInfo, "RequiredLevel"),
            "unlockByContentText", Build.Child<TextMeshProUGUI>(lockedInfo, "UnlockByContent"));
    }
}
