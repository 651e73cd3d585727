// Stand-in for UnityEngine.Debug (the Unity engine is not here): log lines go to standard output, warnings and errors marked.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static bool isDebugBuild
        {
            // This stub always answers false, whereas Unity answers true in the Editor and in
            // development builds.
            get { return false; }
        }

        public static void Log(object message)
        {
            Console.WriteLine(Text(message));
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + Text(message));
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + Text(message));
        }

        public static void LogException(Exception exception)
        {
            Console.WriteLine("Error: " + exception);
        }

        static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }
    }
}
