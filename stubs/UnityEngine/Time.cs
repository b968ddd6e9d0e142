// Stand-in for UnityEngine (outside code, not available here): simulated time; each frame advances Runtime.FixedStep.
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Time
    {
        static double now;

        public static float time { get { return (float)now; } }
        public static float deltaTime { get { return Runtime.FixedStep; } }
        /// <summary>The same as time: the clock never runs scaled.</summary>
        public static float realtimeSinceStartup { get { return (float)now; } }
        public static int frameCount { get; private set; }

        internal static void Advance(float step)
        {
            now += step;
            frameCount++;
        }
    }
}
