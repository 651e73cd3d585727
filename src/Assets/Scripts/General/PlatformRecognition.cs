using System;
using UnityEngine;

// What the game runs on, from the engine's platform and the screen's shape.
public static class PlatformRecognition
{
    public static bool IsEditor { get { return Application.isEditor; } }

    public static bool IsAndroidDevice { get { return Application.platform == RuntimePlatform.Android; } }

    public static bool IsIOSMobile { get { return Application.platform == RuntimePlatform.IPhonePlayer; } }

    // iPads are 4:3 to about 10:7; every iPhone is 16:9 or longer.
    public static bool IsIOSTablet { get { return IsIOSMobile && ScreenAspectRatio < 1.5f; } }

    // iPhone X and later are 19.5:9; earlier iPhones 16:9.
    public static bool IsIPhoneX { get { return IsIOSMobile && ScreenAspectRatio > 2f; } }

    public static bool IsAppleTV { get { return Application.platform == RuntimePlatform.tvOS; } }

    public static bool IsAppleDevice { get { return IsIOSMobile || IsAppleTV; } }

    public static bool IsTV { get { return IsAppleTV; } }

    private static float ScreenAspectRatio
    {
        get { return (float)Math.Max(Screen.width, Screen.height) / Math.Min(Screen.width, Screen.height); }
    }
}
