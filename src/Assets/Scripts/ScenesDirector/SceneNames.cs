/*
 * Holds the scene names as constants; each must match a scene name in the build settings for
 * SceneManager to find it when loading by name.
 */
using UnityEngine;

public class SceneNames : MonoBehaviour
{
    public const string DIRECTOR_SCENE = "DirectorScene";
    public const string START_SCENE = "StartScene";
    public const string SHOP_SCENE = "ShopScene";
    public const string GAME_SCENE = "GameScene";
    public const string RESULT_SCENE = "ResultScene";
    public const string CONTINUE_SCENE = "ContinueScene";
    public const string OFFER_SCENE = "OfferScene";
    public const string CROSS_PROMOTION_SCENE = "CrossPromotionScene";
}
