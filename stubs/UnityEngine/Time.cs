// Stand-in for UnityEngine (outside code, not available here): simulated time; each frame advances Runtime.FixedStep.
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Time
    {
        static double now, real;

        public static float time { get { return (float)now; } }
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get { return Runtime.FixedStep * timeScale; } }
        public static float unscaledDeltaTime { get { return Runtime.FixedStep; } }
        public static float fixedDeltaTime { get { return Runtime.FixedStep; } set { Runtime.FixedStep = value; } }
        public static float realtimeSinceStartup { get { return (float)real; } }
        public static int frameCount { get; private set; }

        internal static void Advance(float step)
        {
            now += (double)step * timeScale;
            real += step;
            frameCount++;
        }
    }
}
