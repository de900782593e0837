using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

namespace system.playerData
{
    /// <summary>
    /// The player's data as older versions saved it: one serialized object in its own file.
    /// LocalStorage copies from it the keys it does not have yet.
    /// </summary>
    [Serializable]
    public class PlayerData
    {
        public string userId;
        public string secret;
        public string language;
        public string remoteIndexUrl;
        public List<int> team;
        public List<int> notNewQuests;

        private static string LegacyPath => Application.persistentDataPath + "/playerInfo.dat";

        /// <summary>
        /// The old data, or null when there is no old file.
        /// </summary>
        public static PlayerData GetLegacyDataForMigration()
        {
            var path = LegacyPath;
            if (!File.Exists(path))
            {
                return null;
            }

            using (var f = File.Open(path, FileMode.Open))
            {
                return (PlayerData) new BinaryFormatter().Deserialize(f);
            }
        }
    }
}
