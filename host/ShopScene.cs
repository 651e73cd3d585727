// The ShopScene as saved in the editor: the shop's tabs with a pack per world, and its popups.
using UnityEngine;

public static partial class Scenes
{
    private static void ShopScene()
    {
        GameObject canvas = Build.Object("ShopCanvas");
        ShopSceneManager manager = Build.Child<ShopSceneManager>(canvas, "ShopSceneManager", "canvas", canvas);
        Build.Add<ShopSceneInitializer>(Build.Object("ShopSceneInitializer"), "manager", manager);
    }

    private static void RegisterShopPrefabs()
    {
    }
}
