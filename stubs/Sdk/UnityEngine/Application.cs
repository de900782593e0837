// Stand-in for UnityEngine.Application and SystemLanguage: data folder from GAME_DATA_DIR (else a temp folder); no advertising id.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        private static string _dataPath;

        public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);

        public static string persistentDataPath
        {
            get
            {
                if (_dataPath == null)
                {
                    string env = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                    _dataPath = string.IsNullOrEmpty(env) ? Path.Combine(Path.GetTempPath(), "game-data") : env;
                    Directory.CreateDirectory(_dataPath);
                }
                return _dataPath;
            }
            set { _dataPath = value; }
        }
        public static string version { get; set; } = "1.0.0";
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

        /// <summary>Last address OpenURL was asked to show.</summary>
        public static string LastOpenedUrl { get; private set; }

        public static void OpenURL(string url)
        {
            LastOpenedUrl = url;
            Debug.Log("OpenURL " + url);
        }

        /// <summary>There is no advertising id here: answers at once with an empty id and tracking off.</summary>
        public static bool RequestAdvertisingIdentifierAsync(AdvertisingIdentifierCallback delegateMethod)
        {
            delegateMethod?.Invoke("", false, "advertising id not supported");
            return false;
        }
    }

    public enum SystemLanguage
    {
        English = 10, Russian = 30
    }
}
