// Stand-in for Unity's Time: the clock that the frame loop (EngineLoop) advances.
namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }
}
