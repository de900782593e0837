namespace utils.lang
{
    /// <summary>
    /// Formats a count of seconds as a countdown: "1d 02:03:04", "02:03:04" or "03:04".
    /// </summary>
    public static class TimeFormat
    {
        public const int SECONDS_IN_MINUTE = 60;
        public const int SECONDS_IN_HOUR = 60 * SECONDS_IN_MINUTE;
        public const int SECONDS_IN_DAY = 24 * SECONDS_IN_HOUR;

        public static string Format(int seconds)
        {
            // Negative input shows as "00:00".
            if (seconds < 0)
                seconds = 0;
            // For example, 93784 seconds is 1 day, 2 hours, 3 minutes and 4 seconds, giving "1d
            // 02:03:04". The day count is not padded, and 3599 gives "59:59".
            var days = seconds / SECONDS_IN_DAY;
            var hours = seconds % SECONDS_IN_DAY / SECONDS_IN_HOUR;
            var minutes = seconds % SECONDS_IN_HOUR / SECONDS_IN_MINUTE;
            var secs = seconds % SECONDS_IN_MINUTE;
            if (days > 0)
                return string.Format("{0}d {1:00}:{2:00}:{3:00}", days, hours, minutes, secs);
            if (hours > 0)
                return string.Format("{0:00}:{1:00}:{2:00}", hours, minutes, secs);
            return string.Format("{0:00}:{1:00}", minutes, secs);
        }
    }
}
