/*
 * Platform checks from Application.platform, plus iOS tablet and iPhone X checks based on the
 * screen's long-to-short side ratio.
 */
using System;
using UnityEngine;

public static class PlatformRecognition
{
    public static bool IsEditor { get { return Application.isEditor; } }

    public static bool IsAndroidDevice { get { return Application.platform == RuntimePlatform.Android; } }

    public static bool IsIOSMobile { get { return Application.platform == RuntimePlatform.IPhonePlayer; } }

    /// <summary>
    /// For example 2048 by 1536 gives about 1.33, which counts as a tablet.
    /// </summary>
    public static bool IsIOSTablet { get { return IsIOSMobile && ScreenAspectRatio < 1.5f; } }

    /// <summary>
    /// For example 2436 by 1125 gives about 2.17.
    /// </summary>
    public static bool IsIPhoneX { get { return IsIOSMobile && ScreenAspectRatio > 2f; } }

    public static bool IsAppleTV { get { return Application.platform == RuntimePlatform.tvOS; } }

    public static bool IsAppleDevice { get { return IsIOSMobile || IsAppleTV; } }

    public static bool IsTV { get { return IsAppleTV; } }

    private static float ScreenAspectRatio
    {
        get { return (float)Math.Max(Screen.width, Screen.height) / Math.Min(Screen.width, Screen.height); }
    }
}
