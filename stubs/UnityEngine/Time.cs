// Stand-in for UnityEngine.Time (the Unity engine is not here): game and real time that the Player loop advances by a fixed frame.
namespace UnityEngine
{
    public static class Time
    {
        internal const float FrameLength = 1f / 30f;
        internal const double Epsilon = 1e-5;

        internal static double timeAsDouble { get; private set; }
        internal static double unscaledTimeAsDouble { get; private set; }

        public static int frameCount { get; private set; }

        public static float time
        {
            get { return (float)timeAsDouble; }
        }

        public static float unscaledTime
        {
            get { return (float)unscaledTimeAsDouble; }
        }

        /// <summary>
        /// Unlike Unity, every frame lasts exactly 1/30 s and there is no time scale.
        /// </summary>
        public static float deltaTime
        {
            get { return FrameLength; }
        }

        public static float unscaledDeltaTime
        {
            get { return FrameLength; }
        }

        internal static void Advance()
        {
            timeAsDouble += FrameLength;
            unscaledTimeAsDouble += FrameLength;
            frameCount++;
        }

        internal static void Reset()
        {
            timeAsDouble = 0;
            unscaledTimeAsDouble = 0;
            frameCount = 0;
        }
    }
}
