/*
 * Keeps small player settings and progress in one string-keyed dictionary. It is read once from
 * data.dt under Application.persistentDataPath with BinaryFormatter and rewritten in full on every
 * Set. Plain properties read through Get, which falls back to a default and stores it in memory
 * only, and write through Set. AVar fields are bound once and write each new value back through
 * Set. After the first load, keys missing from the file are filled from PlayerData's legacy data.
 */
using UnityEngine;
using ui.x.prop;
using System;
using system.playerData;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using utils.lang;

namespace system.storage
{
   

    /// <summary>
    /// При вызове автоматически проверяется, нужно ли перенести данные из PlayerData
    /// </summary>
    public static class LocalStorage
    {

        /// <summary>
        /// Null until the first EnsureData; after that it is the only copy and is never reloaded
        /// from disk.
        /// </summary>
        private static Dictionary<string, object> _data;

        private static readonly string StoredDataPath = Application.persistentDataPath + "/data.dt";

        private static void EnsureData()
        {
            var path = Application.persistentDataPath + "/data.dt";
            if (_data != null) return;
            if (!File.Exists(path))
            {
                _data = new Dictionary<string, object>();
            }
            else
            {
                using (FileStream f = File.Open(path, FileMode.Open))
                {
                    _data = (Dictionary<string, object>) new BinaryFormatter().Deserialize(f);
                }
            }


            // Runs on every first load, whether the file existed or not. MigrateOldData reaches
            // Data again, but _data is already set, so EnsureData returns at once instead of
            // recursing.
            MigrateOldData();
        }

        public static string UserId
        {
            get => Get("userId", () => "0");
            set => Set("userId", value);
        }

        public static string Secret
        {
            get => Get("secret", () => string.Empty);
            set => Set("secret", value);
        }

        public static string RemoteIndexUrl
        {
            get => Get("remoteIndexUrl", () => "ru");
            set => Set("remoteIndexUrl", value);
        }

        /// <summary>
        /// Static field initializers call AsAuto, so the file is loaded when the class is first
        /// touched. With no stored value, the language is "ru" for a Russian system and "en"
        /// otherwise.
        /// </summary>
        public static AVar<string> Language = AsAuto("language",
            () => Application.systemLanguage == SystemLanguage.Russian ? "ru" : "en");

        public static AVar<bool> MusicOn = AsAuto("music", () => true);
        public static AVar<bool> SoundOn = AsAuto("sound", () => true);


        public static AVar<List<int>> Team = AsAuto("team", () => new List<int>());
        public static AVar<List<int>> PvpTeam = AsAuto("pvpTeam", () => new List<int>());

        /// <summary>
        /// Collection properties return the stored instance, so in-place changes show up in memory
        /// but reach disk only when the property is assigned, as QuestManager does.
        /// </summary>
        public static List<int> NotNewQuests
        {
            get => Get("notNewQuests", () => new List<int>());
            set => Set("notNewQuests", value);
        }

        //Кортеж из id события и параметра
        public static List<Pair<int, string>> Journal
        {
            get => Get("journal", () => new List<Pair<int, string>>());
            set => Set("journal", value);
        }

        public static List<int> LocalTutorial
        {
            get => Get("localTutorial", () => new List<int>());
            set => Set("localTutorial", value);
        }

        public static Dictionary<int,int> LastSplits
        {
            get => Get("lastSplits", () => new Dictionary<int, int>());
            set => Set("lastSplits", value);
        }

        public static List<int> LastPromos
        {
            get => Get("lastPromos", () => new List<int>());
            set => Set("lastPromos", value);
        }

        public static int LastPromoPriority
        {
            get => Get("lastPromoPriority", () => -1);
            set => Set("lastPromoPriority", value);
        }

        public static Dictionary<int, Pair<int, int>> PromoShow
        {
            get => Get("promoShow", () => new Dictionary<int, Pair<int, int>>());
            set => Set("promoShow", value);
        }

        public static Dictionary<string, object> Data
        {
            get
            {
                EnsureData();
                return _data;
            }
        }


        /// <summary>
        /// A missing key gets init's value inserted without a Save; a stored value of another type
        /// throws InvalidCastException on the cast.
        /// </summary>
        private static T Get<T>(string key, Func<T> init)
        {
            if (Data.ContainsKey(key))
            {
                return (T)Data[key];
            }

            var v = init();
            Data[key] = v;
            return v;
        }

        /// <summary>
        /// Each call rewrites the whole file, even when the value is unchanged.
        /// </summary>
        private static void Set<T>(string key, T value)
        {
            Data[key] = value;
            Save();
        }

        private static AVar<T> AsAuto<T>(string key, Func<T> init)
        {
            EnsureData();
            
            var initial = Get<T>(key, init);
            var var = new AVar<T>(initial);
            // Every value passed to the mapped action goes through Set and is saved under the same
            // key.
            var.MapAction((T v) => {Set(key, v);});
            return var;
        }

        private static void MigrateOldData()
        {
            var migration = PlayerData.GetLegacyDataForMigration();
            // Only keys not yet present are filled, so values already in data.dt win. Filled
            // values stay in memory until the next Set saves them.
            if (migration != null)
            {
                if (!Data.ContainsKey("userId"))
                {
                    Data["userId"] = migration.userId;
                }

                if (!Data.ContainsKey("secret"))
                {
                    Data["secret"] = migration.secret;
                }

                if (!Data.ContainsKey("language"))
                {
                    Data["language"] = migration.language;
                }

                if (!Data.ContainsKey("remoteIndexUrl"))
                {
                    Data["remoteIndexUrl"] = migration.remoteIndexUrl;
                }

                if (!Data.ContainsKey("team"))
                {
                    Data["team"] = migration.team;
                }

                if (!Data.ContainsKey("notNewQuests"))
                {
                    Data["notNewQuests"] = migration.notNewQuests;
                }
            
            }
            
        }

        private static void Save()
        {
            // File.Create truncates the existing file, and the whole dictionary is written again.
            using (FileStream fs = File.Create(StoredDataPath))
            {
                new BinaryFormatter().Serialize(fs, _data);
            }
        }
    }
}
