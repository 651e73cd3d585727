// The OfferScene as saved in the editor: the offer managers in their priority lists, the onboarding free gum offer, and
// the offer popups (Resources "Offers/<prefabName>") the managers spawn.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// The offer managers live under OfferManagers, outside the canvas, while the popups they spawn
    /// are placed under OfferParent inside it. The GumFreeOffer manager is passed separately as
    /// onboardingOfferManager and is not in any priority list.
    /// </summary>
    private static void OfferScene()
    {
        GameObject canvas = Build.Object("OfferCanvas");
        GameObject managers = Build.Object("OfferManagers");
        // Higher list = higher priority: the discounts come first when the player can afford them, then the others at random.
        var priorityOffers = new List<OfferInfoList>
        {
            OfferList(OfferManager<CharacterDiscountOfferManager>(managers, "CharacterDiscountOffer"),
                OfferManager<GumDiscountOfferManager>(managers, "GumDiscountOffer")),
            OfferList(OfferManager<VipOfferManager>(managers, "VipOffer"),
                OfferManager<RateMeOfferManager>(managers, "RateMeOffer"),
                OfferManager<LikeMeOfferManager>(managers, "LikeMeOffer"),
                OfferManager<VideoGiftOfferManager>(managers, "VideoGiftOffer"),
                OfferManager<InterstitialOfferManager>(managers, "InterstitialOffer"),
                OfferManager<CrossPromoOfferManager>(managers, "CrossPromoOffer", "gameInfos", CrossPromoGames)),
        };
        OfferSceneManager manager = Build.Child<OfferSceneManager>(canvas, "OfferSceneManager",
            "onboardingOfferManager", OfferManager<GumFreeOfferManager>(managers, "GumFreeOffer"),
            "offerParent", Build.Object("OfferParent", canvas).transform,
            "priorityOffers", priorityOffers);
        Build.Add<OfferSceneInitializer>(Build.Object("OfferSceneInitializer"), "manager", manager);
    }

    // The games the cross-promotion server (stubs/Server) promotes.
    private const string CrossPromoGames =
        "[{\"enabled\":true,\"spriteName\":\"BalloonTower\",\"offerString\":\"BUILD THE<br>BALLOON TOWER\",\"androidBundleID\":\"com.telrenex.balloontower\"}," +
        "{\"enabled\":true,\"spriteName\":\"GumRacer\",\"offerString\":\"RACE WITH<br>GUM RACER\",\"androidBundleID\":\"com.telrenex.gumracer\"}]";

    /// <summary>
    /// The child is named after the manager type, and its prefabName matches one of the
    /// "Offers/&lt;prefabName&gt;" keys that RegisterOfferPrefabs registers. Extra field and value
    /// pairs are applied afterwards, as with CrossPromoOffer's "gameInfos".
    /// </summary>
    private static T OfferManager<T>(GameObject parent, string prefabName, params object[] fieldsAndValues) where T : IOfferManager
    {
        T offerManager = Build.Child<T>(parent, typeof(T).Name, "prefabName", prefabName);
        Build.Set(offerManager, fieldsAndValues);
        return offerManager;
    }

    /// <summary>
    /// Every manager gets weight 1, so managers within one list weigh the same. The argument order
    /// is kept.
    /// </summary>
    private static OfferInfoList OfferList(params IOfferManager[] offerManagers)
    {
        var offerList = new OfferInfoList();
        foreach (IOfferManager offerManager in offerManagers)
        {
            offerList.list.Add(new OfferInfo { manager = offerManager, weight = 1 });
        }
        return offerList;
    }

    /// <summary>
    /// There are nine keys, one for each prefabName given in OfferScene. Only LikeMeOffer and
    /// CharacterDiscountOffer are built as character popups.
    /// </summary>
    private static void RegisterOfferPrefabs()
    {
        Player.RegisterPrefab("Offers/VipOffer", () => Build.Add<VipOfferVisual>(Build.Object("VipOffer")).gameObject);
        Player.RegisterPrefab("Offers/RateMeOffer", () => Build.Add<RateMeOfferVisual>(Build.Object("RateMeOffer")).gameObject);
        Player.RegisterPrefab("Offers/LikeMeOffer", () => CharacterOffer<LikeMeOfferVisual>("LikeMeOffer"));
        Player.RegisterPrefab("Offers/VideoGiftOffer", () => Build.Add<VideoGiftOfferVisual>(Build.Object("VideoGiftOffer")).gameObject);
        Player.RegisterPrefab("Offers/CharacterDiscountOffer", () => CharacterOffer<CharacterDiscountOfferVisual>("CharacterDiscountOffer"));
        Player.RegisterPrefab("Offers/GumDiscountOffer", () => Build.Add<GumDiscountOfferVisual>(Build.Object("GumDiscountOffer")).gameObject);
        Player.RegisterPrefab("Offers/GumFreeOffer", () => Build.Add<GumFreeOfferVisual>(Build.Object("GumFreeOffer")).gameObject);
        Player.RegisterPrefab("Offers/InterstitialOffer", () => Build.Add<InterstitialOfferVisual>(Build.Object("InterstitialOffer")).gameObject);
        Player.RegisterPrefab("Offers/CrossPromoOffer", () => Build.Add<CrossPromoOfferVisual>(Build.Object("CrossPromoOffer")).gameObject);
    }

    /// <summary>An offer popup that shows a character and, once it is won, plays the character unlock animation.</summary>
    private static GameObject CharacterOffer<T>(string name) where T : OfferVisual
    {
        // The built hierarchy is offer, then Popup, then CharacterParent. CharacterParent gets its
        // RectTransform before the CharacterPositionApplier, which is set as UI with isUI true.
        GameObject offer = Build.Object(name);
        GameObject popup = Build.Object("Popup", offer);
        GameObject characterParent = Build.Object("CharacterParent", popup);
        characterParent.AddComponent<RectTransform>();
        Build.Add<T>(offer,
            "popup", popup.transform,
            "characterParent", characterParent.transform,
            "characterPositionApplier", Build.Add<CharacterPositionApplier>(characterParent, "isUI", true),
            "characterUnlockAnimPrefab", CharacterUnlockAnim(Build.Object("CharacterUnlockAnim")));
        return offer;
    }

    /// <summary>The character unlock animation: its clip plays the sound and ends with the event that hides it.</summary>
    private static CharacterUnlockAnim CharacterUnlockAnim(GameObject unlockAnim)
    {
        Animator unlockAnimator = Animator(unlockAnim);
        // The "Hide" event sits at 2.5, the full length of the state, so it fires as the clip
        // ends. Setting entryState makes "Unlock" play without a separate call.
        unlockAnimator.AddState("Unlock", 2.5f, (0.5f, "PlayUnlockAnimationSound"), (2.5f, "Hide"));
        unlockAnimator.entryState = "Unlock";
        return Build.Add<CharacterUnlockAnim>(unlockAnim,
            "spineCharacterModel", Build.Child<ShopSpineCharacter>(unlockAnim, "SpineCharacter"));
    }
}
