// Unity engine stand-in: Time, stepped by a fixed delta each frame of the stand-in's player loop.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float fixedTime { get { return time; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; private set; }

        internal static void advance(float delta)
        {
            frameCount++;
            unscaledDeltaTime = delta;
            unscaledTime += delta;
            // Unity scales deltaTime by Time.timeScale. This stub has no timeScale, so deltaTime
            // and time always equal their unscaled forms.
            deltaTime = delta;
            time += deltaTime;
        }

        internal static void reset() { time = deltaTime = unscaledDeltaTime = unscaledTime = 0f; frameCount = 0; }
    }
}
