// Stand-in for Unity's UnityEngine.Time (engine): fixed 1/60 s frames driven by Engine.Frame.
namespace UnityEngine
{
    public static class Time
    {
        internal const float FrameLength = 1f / 60f;
        internal static double s_time;
        internal static int s_frameCount;
        private static float s_deltaTime;

        public static float time
        {
            get { return (float)s_time; }
        }

        public static float deltaTime
        {
            get { return s_deltaTime; }
        }

        internal static int frameCount
        {
            get { return s_frameCount; }
        }

        internal static void BeginFrame()
        {
            s_frameCount++;
            s_deltaTime = FrameLength;
            s_time += FrameLength;
        }

        internal static void Reset()
        {
            s_time = 0;
            s_frameCount = 0;
            s_deltaTime = 0f;
        }
    }
}
