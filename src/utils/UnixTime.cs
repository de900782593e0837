using System;

namespace utils
{
    /// <summary>
    /// The server's clock: this machine's Unix time in seconds, plus the shift that TimeSync measured.
    /// </summary>
    public static class UnixTime
    {
        private static double _shift;

        public static double Microtime()
        {
            return (DateTime.UtcNow - DateTime.UnixEpoch).TotalSeconds + _shift;
        }

        public static void AddShift(double shift)
        {
            _shift += shift;
        }
    }
}
