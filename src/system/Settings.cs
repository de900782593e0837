using System;

namespace system
{
    /// <summary>
    /// Where the game server is. The base URL comes from the GAME_SERVER_URL environment variable
    /// and falls back to loopback, so no run calls an address written in the code.
    /// </summary>
    public static class Settings
    {
        public const string ServerUrlVariable = "GAME_SERVER_URL";
        public const string DefaultServerUrl = "http://127.0.0.1:8090";

        /// <summary>
        /// Read on every access, so a change of the variable takes effect on the next call.
        /// </summary>
        public static string ServerUrl
        {
            get
            {
                var url = Environment.GetEnvironmentVariable(ServerUrlVariable);
                if (string.IsNullOrEmpty(url))
                {
                    url = DefaultServerUrl;
                }
                return url.TrimEnd('/');
            }
        }

        public static class Rpc
        {
            public static string CurrentRpcUrl => ServerUrl + "/rpc";
            public static string CurrentTimeUrl => ServerUrl + "/time";
        }
    }
}
