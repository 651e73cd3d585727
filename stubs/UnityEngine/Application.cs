// Stand-in for UnityEngine.Application and Screen (the Unity engine is not here): an Android phone build, portrait 1080x1920, its data folder, and quitting through the Player.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { IPhonePlayer = 8, Android = 11, tvOS = 31 }

    public enum UserAuthorization { Microphone = 2 }

    public static class Application
    {
        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.Android; }
        }

        public static bool isEditor
        {
            get { return false; }
        }

        public static string identifier
        {
            get { return "com.telrenex.bubblegumhero"; }
        }

        public static string version
        {
            get { return "1.0"; }
        }

        public static string persistentDataPath { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".bubblegumhero");

        /// <summary>
        /// Only prints the address; unlike Unity, nothing is opened.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }

        public static void Quit()
        {
            Player.QuitApplication();
        }

        // Android asks at install time: the microphone is granted.
        public static bool HasUserAuthorization(UserAuthorization mode)
        {
            return true;
        }

        public static AsyncOperation RequestUserAuthorization(UserAuthorization mode)
        {
            return new AsyncOperation { isDone = true, progress = 1f };
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        /// <summary>
        /// Width, height and dpi are fixed here; Unity reports the real device screen.
        /// </summary>
        public static int width
        {
            get { return 1080; }
        }

        public static int height
        {
            get { return 1920; }
        }

        public static float dpi
        {
            get { return 420f; }
        }

        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }
}
