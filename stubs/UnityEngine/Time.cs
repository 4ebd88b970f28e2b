// Stand-in for the Unity engine: Time, advanced by Engine.RunFrame with simulated time.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }

        internal static void Advance(float dt)
        {
            deltaTime = dt;
            time += deltaTime;
            realtimeSinceStartup += dt;
        }

        internal static void Reset()
        {
            deltaTime = time = realtimeSinceStartup = 0;
        }
    }
}
