// Stand-in for UnityEngine.Debug: writes the game's log lines to standard error.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static bool Quiet;

        /// <summary>False, as in a release player, unless a host or test sets it.</summary>
        public static bool isDebugBuild { get; set; }

        public static void Log(object message)
        {
            Write("", message);
        }

        public static void LogWarning(object message)
        {
            Write("warning: ", message);
        }

        public static void LogError(object message)
        {
            Write("error: ", message);
        }

        public static void LogException(Exception e)
        {
            Write("exception: ", e);
        }

        private static void Write(string kind, object message)
        {
            if (!Quiet)
                Console.Error.WriteLine(kind + message);
        }
    }
}
