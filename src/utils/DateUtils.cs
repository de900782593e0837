using System;
using system.localization;

namespace utils
{
    /// <summary>
    /// Shows server timestamps (Unix seconds) as local dates.
    /// </summary>
    public static class DateUtils
    {
        /// <summary>
        /// Date and time to the minute, e.g. "05.03.2024 14:07".
        /// </summary>
        public static L FormatTsSimple(int ts)
        {
            var date = DateTimeOffset.FromUnixTimeSeconds(ts).LocalDateTime;
            return L.Fixed(string.Format("{0:dd.MM.yyyy HH:mm}", date));
        }
    }
}
