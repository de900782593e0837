// Stand-in for UnityEngine.Screen, ScreenOrientation and SleepTimeout: a fixed portrait phone screen whose values a host may set.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; set; } = 720;
        public static int height { get; set; } = 1280;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;

        private static Rect? _safeArea;

        /// <summary>The whole screen unless a host sets another area.</summary>
        public static Rect safeArea
        {
            get { return _safeArea ?? new Rect(0, 0, width, height); }
            set { _safeArea = value; }
        }
    }

    public enum ScreenOrientation
    {
        Portrait = 1
    }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }
}
