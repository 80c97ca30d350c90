// Stand-in for Unity's UnityEngine.Screen (engine): a fixed 1080x1920 portrait phone screen at 320 dpi.
namespace UnityEngine
{
    public static class Screen
    {
        static Screen()
        {
            Engine.Resetting += () =>
            {
                orientation = ScreenOrientation.Portrait;
                autorotateToPortrait = true;
                autorotateToPortraitUpsideDown = true;
                autorotateToLandscapeLeft = true;
                autorotateToLandscapeRight = true;
            };
        }

        public static int width => 1080;
        public static int height => 1920;
        public static float dpi => 320f;

        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;

        public static bool autorotateToPortrait { get; set; } = true;
        public static bool autorotateToPortraitUpsideDown { get; set; } = true;
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;
    }
}
