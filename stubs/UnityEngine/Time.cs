// Plain stand-in of the engine's Time: scaled and unscaled clocks advanced by the driver.
namespace UnityEngine
{
    public static class Time
    {
        static float s_deltaTime, s_unscaledDeltaTime;
        public static float time { get; private set; }
        /// <summary>
        /// realtimeSinceStartup grows only by the dt the driver passes each frame, unlike the
        /// engine, which reads the real system clock.
        /// </summary>
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        const float maximumDeltaTime = 0.3333333f;   // as the engine caps one frame
        internal static bool inFixedTimeStep;
        public static float deltaTime { get { return inFixedTimeStep ? fixedDeltaTime : s_deltaTime; } }
        public static float unscaledDeltaTime { get { return s_unscaledDeltaTime; } }

        internal static void BeginFrame(float dt)
        {
            frameCount++;
            s_unscaledDeltaTime = dt;
            s_deltaTime = System.Math.Min(dt, maximumDeltaTime) * timeScale;
            time += s_deltaTime;
            realtimeSinceStartup += dt;
        }

        internal static void Reset()
        {
            time = realtimeSinceStartup = 0f;
            s_deltaTime = s_unscaledDeltaTime = 0f;
            frameCount = 0; timeScale = 1f; fixedDeltaTime = 0.02f; inFixedTimeStep = false;
        }
    }
}
