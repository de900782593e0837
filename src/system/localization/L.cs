/*
 * Resolves text keys to display strings through one static table of key-to-template pairs.
 * InitLocal fills that table from a bundled JSON resource, and SetLanguage fills it from a JSON
 * file under the persistent data path. Each L holds either fixed text or a key with format
 * arguments, and it looks the key up only when Translation is read. Instances built before a load
 * or reload therefore show text from the current table on their next read. Missing keys fall back
 * to the key text itself. The nested static classes hold ready-made instances and factories whose
 * keys follow their nesting path, and ints convert to short K/M text.
 */
using System.Collections.Generic;

using UnityEngine;

using utils;
using utils.lang;
using utils.SimpleJSON;

using system.storage;

namespace system.localization {
    /// <summary>
    /// No field is written after the constructors run, so one instance can be handed to any number
    /// of callers. The static readonly catalogue below relies on this: each of its fields is a
    /// single instance that every caller shares.
    /// </summary>
    public class L {
        /// <summary>
        /// This table is shared by every instance and by both loaders, and it maps each key to its
        /// raw template. Both loaders clear and refill this same dictionary rather than replacing
        /// it. Translation reads it on every get, so a reload reaches all existing instances at
        /// once.
        /// </summary>
        static Dictionary<string, string> _localization = new Dictionary<string, string>();
        /// <summary>
        /// This is set only through the (int, string) constructor. When it is set, it wins over any
        /// key lookup and is returned without formatting, so braces in it appear as written.
        /// </summary>
        string _fixedTranslation;
        /// <summary>
        /// Holds the format arguments for keyed instances. A key given with no arguments makes the
        /// params array empty rather than null, which the fallback loop in Translation depends on.
        /// Fixed instances leave this null.
        /// </summary>
        object[] _args;
        /// <summary>
        /// Only the keyed constructor assigns this, so fixed instances keep string.Empty here.
        /// </summary>
        public readonly string Key = string.Empty;

        /// <summary>
        /// Private, so instances come only from the static factories, the nested catalogue and the
        /// int conversion. A single object argument, as the catalogue factories pass one, is
        /// wrapped into a one-element array by the params expansion.
        /// </summary>
        L(string key, params object[] args) {
            // Only the key is checked. The arguments are stored as given and may hold null
            // elements, which string.Format renders as empty text.
            Assert.True(key != null, "Trying to use null key");

            Key = key;
            _args = args;
        }

        /// <summary>
        /// The int argument is never read, and every caller in this class passes 0. The text goes
        /// straight into _fixedTranslation, leaving Key at string.Empty and _args null.
        /// </summary>
        L(int a, string translation) {
            _fixedTranslation = translation;
        }

        /// <summary>
        /// Nothing is cached. The lookup and formatting are redone on each read, so the same
        /// instance can return different text before and after a language load.
        /// </summary>
        public string Translation {
            get {
                // Fixed text returns before the table is consulted, so a fixed instance never
                // changes with the language.
                if (_fixedTranslation != null) {
                    return _fixedTranslation;
                }

                // A null result marks the key as absent. That happens before any loader has run,
                // after InitLocal finds no resource, or when the loaded language simply lacks this
                // key.
                string translation = _localization.GetOrNull(Key);

                if (translation == null) {
                    // The fallback text is the key followed by each argument in braces,
                    // comma-separated, with no separator after the key itself. For key
                    // T_WND_FOOD_COUNT with arguments 3 and 10, pass 0 appends {3} and pass 1
                    // appends ", {10}", giving T_WND_FOOD_COUNT{3}, {10}. With no arguments the
                    // result is just the key.
                    string key = Key;
                    for (int i = 0; i < _args.Length; i++) {
                        if (i > 0)
                            key += ", ";
                        key += "{" + _args[i] + "}";
                    }
                    return key;
                }

                try {
                    // The stored value is used as a composite format template filled from _args by
                    // index. A template such as {0}/{1} with arguments 3 and 10 gives 3/10.
                    // Arguments the template never references are ignored.
                    return string.Format(translation, _args);
                } catch (System.Exception exc) {
                    Debug.LogException(exc);
                    return translation;
                }
            }
        }

        /// <summary>
        /// Refills the table from a TextAsset resource whose name is bundle.localization. followed
        /// by the stored language value.
        /// </summary>
        public static void InitLocal() {
            // Clearing comes first. If the resource is missing, the method returns with an empty
            // table, and every keyed instance shows its fallback key text until a later load
            // succeeds.
            _localization.Clear();

            // The stored language is read on each call, so calling this again after the stored
            // value changes loads the newly stored language.
            string lang = LocalStorage.Language.Get();
            // Resources.Load returns null when no TextAsset of that name exists, and the check
            // below turns that into an early return.
            var asset = Resources.Load<TextAsset>("bundle.localization." + lang);
            if (asset == null) {
                return;
            }

            // The root must be a JSON object, because the explicit cast to JSONObject throws for
            // any other root type. If it throws, the table has already been cleared.
            JSONNode node = JSON.Parse(asset.text);
            // Only top-level members are read. Each member's name becomes a table key, and its
            // Value text becomes the template that Translation formats.
            foreach (KeyValuePair<string, JSONNode> i in (JSONObject)node) {
                _localization[i.Key] = i.Value.Value;
            }
        }

        /// <summary>
        /// Does the same refill as InitLocal but reads from disk. The path is persistentDataPath,
        /// then /assets/locale/, then the stored locale value, then .json.
        /// </summary>
        public static void SetLanguage() {
            string locale = LocalStorage.Language.Get();
            string url = Application.persistentDataPath + "/assets/locale/" + locale + ".json";
            // The file is read before the table is cleared. If ReadAllText throws, for example
            // FileNotFoundException for a missing file, the previously loaded language stays in
            // place. InitLocal, by contrast, clears before it knows whether its source exists.
            string jsonstr = System.IO.File.ReadAllText(url);

            _localization.Clear();

            // As in InitLocal, a root that is not a JSON object makes the cast below throw. By
            // that point the table has already been cleared.
            JSONNode node = JSON.Parse(jsonstr);

            foreach (KeyValuePair<string, JSONNode> i in (JSONObject)node) {
                _localization[i.Key] = i.Value.Value;
            }
        }

        /// <summary>
        /// Wraps literal text that is shown as given whatever the loaded language. Unlike
        /// OfTextUntranslated, this asserts that the text is non-null.
        /// </summary>
        public static L Fixed(string text) {
            Assert.True(text != null, "Trying to use null in a fixed translation");
            return new L(0, text);
        }

        /// <summary>
        /// Runtime counterpart of the catalogue, taking any key and arguments. For example, OfKey
        /// with T_WND_LEVEL_SHORT and 5 builds the same lookup as Wnd.Level.Short(5).
        /// </summary>
        public static L OfKey(string key, params object[] args) {
            return new L(key, args);
        }

        /// <summary>
        /// Builds the same kind of fixed instance as Fixed, but without the null assertion.
        /// </summary>
        public static L OfTextUntranslated(string text) {
            return new L(0, text);
        }

        /// <summary>
        /// Shortens a count to a few digits plus K or M. It truncates rather than rounds, because
        /// integer division drops the lower digits, so 12999 becomes 12.9K, not 13K. Values under
        /// 10000, negatives included, are printed in full.
        /// </summary>
        public static implicit operator L(int value) {
            if (value < 10000) {
                // The formatted text is passed as a key with no arguments. Translation then
                // returns it unchanged unless the table holds an entry with exactly that key. The
                // same holds for every branch below.
                return new L(value.ToString());
            }

            if (value < 100000) {
                // For 10000 to 99999, mod is the hundreds digit and gives one decimal of
                // thousands. 12345 gives 123 % 10 = 3, so 12.3K. 12045 gives 0, so 12K without a
                // trailing .0.
                int mod = value / 100 % 10;
                return new L(mod == 0 ? (value / 1000) + "K" : (value / 1000) + "." + mod + "K");
            }

            if (value < 1000000) {
                // From 100000 to 999999 the decimal is dropped entirely: 123456 becomes 123K.
                return new L((value / 1000) + "K");
            }

            if (value < 10000000) {
                // For 1000000 to 9999999, mod holds the two digits just below the millions, which
                // are hundredths of a million, and div holds the whole millions. 2345678 gives 234
                // % 100 = 34 and div 2.
                int mod = value / 10000 % 100;
                int div = value / 1000000;
                // A zero mod prints whole millions. 3004999 gives 300 % 100 = 0, so it reads 3M,
                // truncated.
                if (mod == 0) {
                    return new L(div + "M");
                }
                // A single-digit mod needs a leading zero to stay in the hundredths place. 1050000
                // gives mod 5, so 1.05M rather than 1.5M.
                if (mod < 10) {
                    return new L(div + ".0" + mod + "M");
                }
                // A trailing zero is dropped. 1200000 gives mod 20, so 1.2M.
                if (mod % 10 == 0) {
                    return new L(div + "." + (mod / 10) + "M");
                }

                // Two significant digits stay as they are: 2345678 becomes 2.34M.
                return new L(div + "." + mod + "M");
            }

            if (value < 100000000) {
                // For 10000000 to 99999999 there is one decimal again, taken from the
                // hundred-thousands digit. 12345678 gives 123 % 10 = 3, so 12.3M, and 12045678
                // gives 0, so 12M.
                int mod = value / 100000 % 10;
                return new L(mod == 0 ? (value / 1000000) + "M" : (value / 1000000) + "." + mod + "M");
            }

            // From 100000000 upward only whole millions remain. 123456789 becomes 123M, and
            // int.MaxValue becomes 2147M.
            return new L((value / 1000000) + "M");
        }

        /// <summary>
        /// Keys in this group start with T_WND_ and add one segment per nesting level. Each static
        /// readonly field is created once, when its class is first used. Because lookup happens at
        /// read time, that can happen before any language has been loaded.
        /// </summary>
        public static class Wnd {
            /// <summary>
            /// The 0 suffix is needed because a nested class named Soon sits in this same class,
            /// and C# forbids a member sharing a nested type's name. The key drops the suffix and
            /// reads T_WND_SOON.
            /// </summary>
            public static readonly L Soon0 = new L("T_WND_SOON");
            public static readonly L Required = new L("T_WND_REQUIRED");
            /// <summary>
            /// The suffix follows the same rule, since a nested Howtoget class exists below. The
            /// key is T_WND_HOWTOGET.
            /// </summary>
            public static readonly L Howtoget0 = new L("T_WND_HOWTOGET");
            public static readonly L Max = new L("T_WND_MAX");

            /// <summary>
            /// Nesting extends the key path, so Wnd.Hero.Do.Hire maps to T_WND_HERO_DO_HIRE.
            /// </summary>
            public static class Hero {
                public static readonly L Level = new L("T_WND_HERO_LEVEL");
                public static readonly L Mastery = new L("T_WND_HERO_MASTERY");
                public static readonly L Teamxp = new L("T_WND_HERO_TEAMXP");
                public static readonly L Class = new L("T_WND_HERO_CLASS");

                public static class Do {
                    public static readonly L Hire = new L("T_WND_HERO_DO_HIRE");
                }
            }

            /// <summary>
            /// Inner names such as Do and Quest recur across groups. They are distinct types, told
            /// apart by their enclosing class, and each yields its own key path, such as
            /// T_WND_AHOY_DO_BUY.
            /// </summary>
            public static class Ahoy {
                public static readonly L Capabilities = new L("T_WND_AHOY_CAPABILITIES");
                public static readonly L Playerlevel = new L("T_WND_AHOY_PLAYERLEVEL");
                public static readonly L Damage = new L("T_WND_AHOY_DAMAGE");

                public static class Available {
                    public static readonly L Now = new L("T_WND_AHOY_AVAILABLE_NOW");
                }

                public static class Quest {
                    public static readonly L Reward = new L("T_WND_AHOY_QUEST_REWARD");

                }

                public static class Ship {
                    public static readonly L New = new L("T_WND_AHOY_SHIP_NEW");
                }

                public static class Do {
                    public static readonly L Upgrade = new L("T_WND_AHOY_DO_UPGRADE");
                    public static readonly L Buy = new L("T_WND_AHOY_DO_BUY");
                }
            }

            /// <summary>
            /// If the table lacks one of these keys, the key itself is what shows. For example,
            /// Player.Level reads T_WND_PLAYER_LEVEL.
            /// </summary>
            public static class Player {
                public static readonly L Level = new L("T_WND_PLAYER_LEVEL");
                public static readonly L Common = new L("T_WND_PLAYER_COMMON");
            }

            public static class Mission {
                public static readonly L Tasks = new L("T_WND_MISSION_TASKS");
                public static readonly L Rewards = new L("T_WND_MISSION_REWARDS");
                public static readonly L Bonus = new L("T_WND_MISSION_BONUS");
                public static readonly L Chancetoget = new L("T_WND_MISSION_CHANCETOGET");
            }

            public static class Slot {
                public static readonly L Wait = new L("T_WND_SLOT_WAIT");
                public static readonly L Ready = new L("T_WND_SLOT_READY");
            }

            /// <summary>
            /// Bonuses0 carries the suffix because of the nested Bonuses class. Its key,
            /// T_WND_COLLECTION_BONUSES, is also the prefix of that class's own keys.
            /// </summary>
            public static class Collection {
                public static readonly L Bonuses0 = new L("T_WND_COLLECTION_BONUSES");
                public static readonly L Maxlevel = new L("T_WND_COLLECTION_MAXLEVEL");

                public static class Bonuses {
                    public static readonly L Current = new L("T_WND_COLLECTION_BONUSES_CURRENT");
                    public static readonly L Next = new L("T_WND_COLLECTION_BONUSES_NEXT");
                    public static readonly L No = new L("T_WND_COLLECTION_BONUSES_NO");
                }

                public static class Do {
                    /// <summary>
                    /// Factories that take an argument build a fresh instance on every call, since
                    /// each call captures its own argument. Upgrade(5) looks up
                    /// T_WND_COLLECTION_DO_UPGRADE and fills {0} with 5.
                    /// </summary>
                    public static L Upgrade(object a) { return new L("T_WND_COLLECTION_DO_UPGRADE", a); }
                }

                public static class Upgrade {
                    public static readonly L Requires = new L("T_WND_COLLECTION_UPGRADE_REQUIRES");
                }
            }

            /// <summary>
            /// This is the nested class that forced the Soon0 name above. Its keys continue from
            /// the T_WND_SOON prefix.
            /// </summary>
            public static class Soon {
                public static readonly L Clans = new L("T_WND_SOON_CLANS");
                public static readonly L Stage = new L("T_WND_SOON_STAGE");
            }

            public static class Howtoget {
                public static readonly L Nowhere = new L("T_WND_HOWTOGET_NOWHERE");
                public static readonly L Buygold = new L("T_WND_HOWTOGET_BUYGOLD");

                public static class Mission {
                    public static readonly L Locked = new L("T_WND_HOWTOGET_MISSION_LOCKED");
                }
            }

            public static class Level {
                /// <summary>
                /// Short passes its value as {0}. Full takes no arguments, so a {0} in Full's
                /// template would go down the FormatException path and show the raw template.
                /// </summary>
                public static L Short(object a) { return new L("T_WND_LEVEL_SHORT", a); }
                public static readonly L Full = new L("T_WND_LEVEL_FULL");
            }

            public static class Config {
                public static readonly L Name = new L("T_WND_CONFIG_NAME");
                public static readonly L Music = new L("T_WND_CONFIG_MUSIC");
                public static readonly L Sound = new L("T_WND_CONFIG_SOUND");
                public static readonly L Notifications = new L("T_WND_CONFIG_NOTIFICATIONS");
                public static readonly L Id = new L("T_WND_CONFIG_ID");
                public static readonly L Support = new L("T_WND_CONFIG_SUPPORT");
                public static readonly L Useragreement = new L("T_WND_CONFIG_USERAGREEMENT");
                public static readonly L Privacypolicy = new L("T_WND_CONFIG_PRIVACYPOLICY");
                public static readonly L Infolink = new L("T_WND_CONFIG_INFOLINK");
                public static readonly L Entername = new L("T_WND_CONFIG_ENTERNAME");

                /// <summary>
                /// One more level of nesting gives T_WND_CONFIG_LANGUAGE_CONFIRM.
                /// </summary>
                public static class Language {
                    public static readonly L Confirm = new L("T_WND_CONFIG_LANGUAGE_CONFIRM");
                }
            }

            public static class Inventory {
                public static readonly L Skillres = new L("T_WND_INVENTORY_SKILLRES");
                public static readonly L Other = new L("T_WND_INVENTORY_OTHER");
            }

            public static class Lawka {
                /// <summary>
                /// If the key is missing, Amount(7) reads T_WND_LAWKA_AMOUNT{7}. The other three
                /// fields are plain shared instances.
                /// </summary>
                public static L Amount(object a) { return new L("T_WND_LAWKA_AMOUNT", a); }
                public static readonly L Firstbuy = new L("T_WND_LAWKA_FIRSTBUY");
                public static readonly L Norubuies = new L("T_WND_LAWKA_NORUBUIES");
                public static readonly L Nogold = new L("T_WND_LAWKA_NOGOLD");
            }

            public static class Inbattle {
                /// <summary>
                /// Count and Amount each fill {0} of their own key. The two fields below take no
                /// arguments.
                /// </summary>
                public static L Count(object a) { return new L("T_WND_INBATTLE_COUNT", a); }
                public static L Amount(object a) { return new L("T_WND_INBATTLE_AMOUNT", a); }
                public static readonly L Nores = new L("T_WND_INBATTLE_NORES");
                public static readonly L Resources = new L("T_WND_INBATTLE_RESOURCES");
            }

            public static class Food {
                /// <summary>
                /// The two arguments map to {0} and {1} in the order given. A template that uses
                /// only {0} still formats, and the second argument is ignored.
                /// </summary>
                public static L Count(object a, object b) { return new L("T_WND_FOOD_COUNT", a, b); }
                public static L Amount(object a) { return new L("T_WND_FOOD_AMOUNT", a); }
                public static readonly L Farming = new L("T_WND_FOOD_FARMING");
                public static readonly L Resources = new L("T_WND_FOOD_RESOURCES");
                public static readonly L Full = new L("T_WND_FOOD_FULL");
                public static readonly L Free = new L("T_WND_FOOD_FREE");
            }

            public static class Arenatoken {
                public static readonly L Farming = new L("T_WND_ARENATOKEN_FARMING");
                public static readonly L Full = new L("T_WND_ARENATOKEN_FULL");
            }

            public static class Arenacoin {
                public static readonly L Info = new L("T_WND_ARENACOIN_INFO");
            }

            public static class Buygold {
                /// <summary>
                /// The trailing 1 is part of both the member name and the key,
                /// T_WND_BUYGOLD_COUNT1. It is not an argument index.
                /// </summary>
                public static L Count1(object a) { return new L("T_WND_BUYGOLD_COUNT1", a); }
                public static readonly L Info = new L("T_WND_BUYGOLD_INFO");
            }

            public static class Rating {
                public static readonly L Week = new L("T_WND_RATING_WEEK");
                public static readonly L Lastweek = new L("T_WND_RATING_LASTWEEK");
                public static readonly L Alltime = new L("T_WND_RATING_ALLTIME");
                public static readonly L Filter = new L("T_WND_RATING_FILTER");
                public static readonly L Position = new L("T_WND_RATING_POSITION");
                public static readonly L Name = new L("T_WND_RATING_NAME");
                public static readonly L Score = new L("T_WND_RATING_SCORE");

                public static class By {
                    public static readonly L Mission = new L("T_WND_RATING_BY_MISSION");
                    public static readonly L Might = new L("T_WND_RATING_BY_MIGHT");
                    public static readonly L Arena = new L("T_WND_RATING_BY_ARENA");
                    public static readonly L Clan = new L("T_WND_RATING_BY_CLAN");
                }
            }

            /// <summary>
            /// Requirements0 and Help0 carry the suffix because nested Requirements and Help
            /// classes exist in this class. Their keys drop the suffix.
            /// </summary>
            public static class Clan {
                public static readonly L Banner = new L("T_WND_CLAN_BANNER");
                public static readonly L Requirements0 = new L("T_WND_CLAN_REQUIREMENTS");
                public static readonly L Open = new L("T_WND_CLAN_OPEN");
                public static readonly L Motto = new L("T_WND_CLAN_MOTTO");
                public static readonly L Explanation = new L("T_WND_CLAN_EXPLANATION");
                public static readonly L Recommended = new L("T_WND_CLAN_RECOMMENDED");
                public static readonly L Level = new L("T_WND_CLAN_LEVEL");
                public static readonly L Score = new L("T_WND_CLAN_SCORE");
                public static readonly L Notinclan = new L("T_WND_CLAN_NOTINCLAN");
                public static readonly L Help0 = new L("T_WND_CLAN_HELP");
                public static readonly L Fort = new L("T_WND_CLAN_FORT");
                public static readonly L Reward = new L("T_WND_CLAN_REWARD");
                public static readonly L Points = new L("T_WND_CLAN_POINTS");

                public static class Pick {
                    public static readonly L Name = new L("T_WND_CLAN_PICK_NAME");
                }

                public static class Requirements {
                    public static readonly L Short = new L("T_WND_CLAN_REQUIREMENTS_SHORT");
                }

                public static class Not {
                    public static readonly L Found = new L("T_WND_CLAN_NOT_FOUND");
                }

                public static class Rating {
                    public static readonly L Place = new L("T_WND_CLAN_RATING_PLACE");
                    public static readonly L Level = new L("T_WND_CLAN_RATING_LEVEL");
                    public static readonly L Name = new L("T_WND_CLAN_RATING_NAME");
                    public static readonly L Week = new L("T_WND_CLAN_RATING_WEEK");
                    public static readonly L Total = new L("T_WND_CLAN_RATING_TOTAL");
                }

                public static class Editor {
                    public static readonly L Shape = new L("T_WND_CLAN_EDITOR_SHAPE");
                    public static readonly L Pattern = new L("T_WND_CLAN_EDITOR_PATTERN");
                    public static readonly L Icon = new L("T_WND_CLAN_EDITOR_ICON");
                }

                public static class List {
                    public static readonly L Lvl = new L("T_WND_CLAN_LIST_LVL");
                    public static readonly L Name = new L("T_WND_CLAN_LIST_NAME");
                    public static readonly L Week = new L("T_WND_CLAN_LIST_WEEK");
                    public static readonly L Total = new L("T_WND_CLAN_LIST_TOTAL");
                }

                public static class Sure {
                    public static readonly L Kick = new L("T_WND_CLAN_SURE_KICK");
                    public static readonly L Leave = new L("T_WND_CLAN_SURE_LEAVE");
                    public static readonly L Disband = new L("T_WND_CLAN_SURE_DISBAND");
                }

                public static class Info {
                    public static readonly L Help = new L("T_WND_CLAN_INFO_HELP");
                    public static readonly L Fort = new L("T_WND_CLAN_INFO_FORT");
                }

                public static class Help {
                    public static readonly L Sent = new L("T_WND_CLAN_HELP_SENT");
                    public static readonly L Received = new L("T_WND_CLAN_HELP_RECEIVED");
                }

                public static class Request {
                    public static readonly L Expires = new L("T_WND_CLAN_REQUEST_EXPIRES");

                    public static class To {
                        /// <summary>
                        /// User fills {0} of T_WND_CLAN_REQUEST_TO_USER, while the Clan field
                        /// beside it is a fixed shared instance.
                        /// </summary>
                        public static L User(object a) { return new L("T_WND_CLAN_REQUEST_TO_USER", a); }
                        public static readonly L Clan = new L("T_WND_CLAN_REQUEST_TO_CLAN");
                    }
                }

                public static class Wrong {
                    public static readonly L Name = new L("T_WND_CLAN_WRONG_NAME");
                    public static readonly L Motto = new L("T_WND_CLAN_WRONG_MOTTO");
                    public static readonly L Level = new L("T_WND_CLAN_WRONG_LEVEL");
                    public static readonly L Input = new L("T_WND_CLAN_WRONG_INPUT");
                    public static readonly L Duplicate = new L("T_WND_CLAN_WRONG_DUPLICATE");
                }
            }

            public static class Stage {
                public static readonly L Restore = new L("T_WND_STAGE_RESTORE");
            }

            public static class Promo {
                public static readonly L Includes = new L("T_WND_PROMO_INCLUDES");

                public static class Expires {
                    public static readonly L In = new L("T_WND_PROMO_EXPIRES_IN");
                }
            }

            public static class Quest {
                /// <summary>
                /// Int parameters go into the key rather than into the arguments. Task(3) looks up
                /// T_WND_QUEST_TASK_3 with no arguments, so each number needs its own table entry,
                /// and -3 would give T_WND_QUEST_TASK_-3.
                /// </summary>
                public static L Task(int a) { return new L("T_WND_QUEST_TASK_" + a); }
                /// <summary>
                /// Day and Refresh, by contrast, keep one key each and pass their value as {0}.
                /// </summary>
                public static L Day(object a) { return new L("T_WND_QUEST_DAY", a); }
                public static L Refresh(object a) { return new L("T_WND_QUEST_REFRESH", a); }

                public static readonly L Ready = new L("T_WND_QUEST_READY");

                public static class Daily {
                    public static readonly L Do = new L("T_WND_QUEST_DAILY_DO");
                }

                public static class Expires {
                    public static readonly L In = new L("T_WND_QUEST_EXPIRES_IN");
                }

                public static class Reward {
                    public static readonly L Do = new L("T_WND_QUEST_REWARD_DO");
                }

                public static class Do {
                    public static readonly L Collect = new L("T_WND_QUEST_DO_COLLECT");
                }

                public static class Next {
                    public static readonly L Reward = new L("T_WND_QUEST_NEXT_REWARD");
                }
            }

            public static class Ship {
                public static class Do {
                    public static readonly L Upgrade = new L("T_WND_SHIP_DO_UPGRADE");
                }
            }

            public static class Equip {
                /// <summary>
                /// The suffix exists because of the nested Parameters class below. The key is
                /// T_WND_EQUIP_PARAMETERS.
                /// </summary>
                public static readonly L Parameters0 = new L("T_WND_EQUIP_PARAMETERS");
                public static readonly L Skills = new L("T_WND_EQUIP_SKILLS");
                public static readonly L From = new L("T_WND_EQUIP_FROM");
                public static readonly L Instock = new L("T_WND_EQUIP_INSTOCK");
                public static readonly L Youget = new L("T_WND_EQUIP_YOUGET");
                public static readonly L Amount = new L("T_WND_EQUIP_AMOUNT");
                public static readonly L Broken = new L("T_WND_EQUIP_BROKEN");
                public static readonly L Failure = new L("T_WND_EQUIP_FAILURE");
                public static readonly L Chance = new L("T_WND_EQUIP_CHANCE");
                public static readonly L Forge = new L("T_WND_EQUIP_FORGE");
                public static readonly L X2 = new L("T_WND_EQUIP_X2");
                public static readonly L Pickitem = new L("T_WND_EQUIP_PICKITEM");
                public static readonly L Maxlevel = new L("T_WND_EQUIP_MAXLEVEL");
                public static readonly L Willbetaken = new L("T_WND_EQUIP_WILLBETAKEN");
                public static readonly L Noitems = new L("T_WND_EQUIP_NOITEMS");
                public static readonly L Locked = new L("T_WND_EQUIP_LOCKED");

                public static class Parameters {
                    public static readonly L Arena = new L("T_WND_EQUIP_PARAMETERS_ARENA");
                }

                public static class Class {
                    public static readonly L Warrior = new L("T_WND_EQUIP_CLASS_WARRIOR");
                    public static readonly L Range = new L("T_WND_EQUIP_CLASS_RANGE");
                    public static readonly L Support = new L("T_WND_EQUIP_CLASS_SUPPORT");
                }
            }

            public static class Arena {
                public static readonly L Pick = new L("T_WND_ARENA_PICK");
                public static readonly L Attack = new L("T_WND_ARENA_ATTACK");
                public static readonly L Defence = new L("T_WND_ARENA_DEFENCE");
                public static readonly L Backline = new L("T_WND_ARENA_BACKLINE");
                public static readonly L Frontline = new L("T_WND_ARENA_FRONTLINE");
                public static readonly L Yourplace = new L("T_WND_ARENA_YOURPLACE");
                public static readonly L Success = new L("T_WND_ARENA_SUCCESS");
                public static readonly L Failure = new L("T_WND_ARENA_FAILURE");
                public static readonly L Selectteam = new L("T_WND_ARENA_SELECTTEAM");
                public static readonly L Unavailable = new L("T_WND_ARENA_UNAVAILABLE");
                public static readonly L Info = new L("T_WND_ARENA_INFO");

                public static class Refresh {
                    public static readonly L Rating = new L("T_WND_ARENA_REFRESH_RATING");
                    public static readonly L Store = new L("T_WND_ARENA_REFRESH_STORE");
                }

                public static class Reward {
                    public static readonly L Place = new L("T_WND_ARENA_REWARD_PLACE");
                }
            }

            public static class Lootbox {
                public static readonly L Content = new L("T_WND_LOOTBOX_CONTENT");
            }

            public static class Chat {
                public static readonly L Yesterday = new L("T_WND_CHAT_YESTERDAY");
                public static readonly L Disconnect = new L("T_WND_CHAT_DISCONNECT");
                public static readonly L Noclan = new L("T_WND_CHAT_NOCLAN");
                public static readonly L Wait = new L("T_WND_CHAT_WAIT");
            }

            public static class Mail {
                public static readonly L Empty = new L("T_WND_MAIL_EMPTY");
            }

            public static class Title {
                /// <summary>
                /// Promo(2) looks up T_WND_TITLE_PROMO_2, so the number picks the entry.
                /// </summary>
                public static L Promo(int a) { return new L("T_WND_TITLE_PROMO_" + a); }
                public static readonly L Team = new L("T_WND_TITLE_TEAM");
                public static readonly L Quests = new L("T_WND_TITLE_QUESTS");
                public static readonly L Norubies = new L("T_WND_TITLE_NORUBIES");
                public static readonly L Inbattle = new L("T_WND_TITLE_INBATTLE");
                public static readonly L Food = new L("T_WND_TITLE_FOOD");
                public static readonly L Arenatoken = new L("T_WND_TITLE_ARENATOKEN");
                public static readonly L Gold = new L("T_WND_TITLE_GOLD");
                public static readonly L Congratulation = new L("T_WND_TITLE_CONGRATULATION");
                public static readonly L Nogold = new L("T_WND_TITLE_NOGOLD");
                public static readonly L Rubyshop = new L("T_WND_TITLE_RUBYSHOP");
                public static readonly L Journal = new L("T_WND_TITLE_JOURNAL");
                public static readonly L Info = new L("T_WND_TITLE_INFO");
                public static readonly L Reward = new L("T_WND_TITLE_REWARD");
                public static readonly L Lootbox = new L("T_WND_TITLE_LOOTBOX");
                public static readonly L Novideo = new L("T_WND_TITLE_NOVIDEO");
                public static readonly L Arena = new L("T_WND_TITLE_ARENA");
                public static readonly L Arms = new L("T_WND_TITLE_ARMS");
                public static readonly L Chest = new L("T_WND_TITLE_CHEST");
                public static readonly L Misc = new L("T_WND_TITLE_MISC");
                public static readonly L Head = new L("T_WND_TITLE_HEAD");
                public static readonly L Feet = new L("T_WND_TITLE_FEET");
                public static readonly L Weapon = new L("T_WND_TITLE_WEAPON");
                public static readonly L Chat = new L("T_WND_TITLE_CHAT");
                /// <summary>
                /// The suffix exists because of the nested Clan class below. The key drops it and
                /// reads T_WND_TITLE_CLAN.
                /// </summary>
                public static readonly L Clan0 = new L("T_WND_TITLE_CLAN");
                public static readonly L Warning = new L("T_WND_TITLE_WARNING");
                public static readonly L Error = new L("T_WND_TITLE_ERROR");
                public static readonly L Rpcerror = new L("T_WND_TITLE_RPCERROR");

                public static class Ahoy {
                    /// <summary>
                    /// Here the number sits in the middle of the key. Levelup(4) looks up
                    /// T_WND_TITLE_AHOY_4_LEVELUP, whereas Hero.Levelup and Player.Levelup below
                    /// are fixed keys.
                    /// </summary>
                    public static L Levelup(int a) { return new L("T_WND_TITLE_AHOY_" + a + "_LEVELUP"); }
                    public static readonly L Masteryup = new L("T_WND_TITLE_AHOY_MASTERYUP");
                    public static readonly L Skillup = new L("T_WND_TITLE_AHOY_SKILLUP");
                    public static readonly L Newpirate = new L("T_WND_TITLE_AHOY_NEWPIRATE");
                    public static readonly L Victory = new L("T_WND_TITLE_AHOY_VICTORY");
                    public static readonly L Defeat = new L("T_WND_TITLE_AHOY_DEFEAT");
                    public static readonly L Quest = new L("T_WND_TITLE_AHOY_QUEST");

                    public static class Hero {
                        public static readonly L Levelup = new L("T_WND_TITLE_AHOY_HERO_LEVELUP");
                    }

                    public static class Player {
                        public static readonly L Levelup = new L("T_WND_TITLE_AHOY_PLAYER_LEVELUP");
                    }

                    public static class Forge {
                        public static readonly L Success = new L("T_WND_TITLE_AHOY_FORGE_SUCCESS");
                        public static readonly L Failure = new L("T_WND_TITLE_AHOY_FORGE_FAILURE");
                    }
                }

                public static class Quest {
                    public static class Chest {
                        public static readonly L Green = new L("T_WND_TITLE_QUEST_CHEST_GREEN");
                        public static readonly L Blue = new L("T_WND_TITLE_QUEST_CHEST_BLUE");
                        public static readonly L Violet = new L("T_WND_TITLE_QUEST_CHEST_VIOLET");
                    }
                }

                public static class Config {
                    public static readonly L Main = new L("T_WND_TITLE_CONFIG_MAIN");
                    public static readonly L Name = new L("T_WND_TITLE_CONFIG_NAME");
                    public static readonly L Lang = new L("T_WND_TITLE_CONFIG_LANG");
                    public static readonly L Langconfirm = new L("T_WND_TITLE_CONFIG_LANGCONFIRM");
                }

                public static class Soon {
                    public static readonly L Clans = new L("T_WND_TITLE_SOON_CLANS");
                    public static readonly L Stage = new L("T_WND_TITLE_SOON_STAGE");
                }

                public static class Stage {
                    public static readonly L Map = new L("T_WND_TITLE_STAGE_MAP");
                }

                public static class Clan {
                    public static readonly L Requirements = new L("T_WND_TITLE_CLAN_REQUIREMENTS");
                }

                public static class Update {
                    public static readonly L Required = new L("T_WND_TITLE_UPDATE_REQUIRED");
                }
            }
        }

        /// <summary>
        /// This group uses the T_WNS_ prefix, distinct from T_WND_.
        /// </summary>
        public static class Wns {
            public static class Lawka {
                public static readonly L Halyava = new L("T_WNS_LAWKA_HALYAVA");
                public static readonly L Purchased = new L("T_WNS_LAWKA_PURCHASED");
            }
        }

        public static class Hero {
            public static class Tier {
                /// <summary>
                /// Letter(2) looks up T_HERO_TIER_2_LETTER, and Name(2) looks up
                /// T_HERO_TIER_2_NAME. Neither passes format arguments.
                /// </summary>
                public static L Letter(int a) { return new L("T_HERO_TIER_" + a + "_LETTER"); }
                public static L Name(int a) { return new L("T_HERO_TIER_" + a + "_NAME"); }
            }
        }

        public static class Item {
            /// <summary>
            /// Per-item keys put the number before the field: Name(17) looks up T_ITEM_17_NAME.
            /// </summary>
            public static L Name(int a) { return new L("T_ITEM_" + a + "_NAME"); }
            public static L Description(int a) { return new L("T_ITEM_" + a + "_DESCRIPTION"); }

            public static class Bonus {
                /// <summary>
                /// The first parameter picks the key and the second fills {0}. Value(3, 25) looks
                /// up T_ITEM_BONUS_3_VALUE and formats it with 25.
                /// </summary>
                public static L Value(int a, object b) { return new L("T_ITEM_BONUS_" + a + "_VALUE", b); }
                public static L Extravalue(int a, object b) { return new L("T_ITEM_BONUS_" + a + "_EXTRAVALUE", b); }
            }
            public static class Level {
                public static readonly L Name = new L("T_ITEM_LEVEL_NAME");
                public static readonly L Description = new L("T_ITEM_LEVEL_DESCRIPTION");
            }
            public static class Equip {
                public static class Warrior {
                    /// <summary>
                    /// Both numbers of Name go into the key: Name(2, 5) looks up
                    /// T_ITEM_EQUIP_WARRIOR_2_5_NAME. Description uses only the first number.
                    /// </summary>
                    public static L Name(int a, int b) { return new L("T_ITEM_EQUIP_WARRIOR_" + a + "_" + b + "_NAME"); }
                    public static L Description(int a) { return new L("T_ITEM_EQUIP_WARRIOR_" + a + "_DESCRIPTION"); }
                }
                public static class Range {
                    /// <summary>
                    /// Uses the same key scheme as Warrior, with RANGE in place of WARRIOR, and
                    /// Support below follows the same pattern.
                    /// </summary>
                    public static L Name(int a, int b) { return new L("T_ITEM_EQUIP_RANGE_" + a + "_" + b + "_NAME"); }
                    public static L Description(int a) { return new L("T_ITEM_EQUIP_RANGE_" + a + "_DESCRIPTION"); }
                }
                public static class Support {
                    public static L Name(int a, int b) { return new L("T_ITEM_EQUIP_SUPPORT_" + a + "_" + b + "_NAME"); }
                    public static L Description(int a) { return new L("T_ITEM_EQUIP_SUPPORT_" + a + "_DESCRIPTION"); }
                }
            }
            public static class Mastery {
                public static readonly L Name = new L("T_ITEM_MASTERY_NAME");
                public static readonly L Description = new L("T_ITEM_MASTERY_DESCRIPTION");
            }
            public static class Ship {
                /// <summary>
                /// Here the number comes last. Name(3) looks up T_ITEM_SHIP_NAME_3, unlike
                /// T_ITEM_3_NAME from Item.Name.
                /// </summary>
                public static L Name(int a) { return new L("T_ITEM_SHIP_NAME_" + a); }
            }
        }

        public static class Skill {
            public static class Param {
                public static L Name(int a, int b) { return new L("T_SKILL_" + a + "_PARAM_" + b + "_NAME"); }
                /// <summary>
                /// Value(4, 1, 30) looks up T_SKILL_4_PARAM_1_VALUE and fills {0} with 30. Name
                /// builds the same path ending in _NAME, with no arguments.
                /// </summary>
                public static L Value(int a, int b, object c) { return new L("T_SKILL_" + a + "_PARAM_" + b + "_VALUE", c); }
            }
        }

        /// <summary>
        /// Keys in this group start with T_BTN_. A missing entry shows the key, so Ok would read
        /// T_BTN_OK.
        /// </summary>
        public static class Btn {
            public static readonly L Increase = new L("T_BTN_INCREASE");
            public static readonly L Improve = new L("T_BTN_IMPROVE");
            public static readonly L Ok = new L("T_BTN_OK");
            public static readonly L Yes = new L("T_BTN_YES");
            public static readonly L No = new L("T_BTN_NO");
            public static readonly L Great = new L("T_BTN_GREAT");
            public static readonly L Share = new L("T_BTN_SHARE");
            public static readonly L Getbonus = new L("T_BTN_GETBONUS");
            public static readonly L Continue = new L("T_BTN_CONTINUE");
            public static readonly L Tobattle = new L("T_BTN_TOBATTLE");
            /// <summary>
            /// The suffix exists because of the nested Speedup class below. The key is
            /// T_BTN_SPEEDUP.
            /// </summary>
            public static readonly L Speedup0 = new L("T_BTN_SPEEDUP");
            public static readonly L Team = new L("T_BTN_TEAM");
            public static readonly L Lawka = new L("T_BTN_LAWKA");
            public static readonly L Map = new L("T_BTN_MAP");
            public static readonly L Change = new L("T_BTN_CHANGE");
            public static readonly L Language = new L("T_BTN_LANGUAGE");
            public static readonly L Facebook = new L("T_BTN_FACEBOOK");
            public static readonly L Support = new L("T_BTN_SUPPORT");
            public static readonly L Save = new L("T_BTN_SAVE");
            public static readonly L Getrubies = new L("T_BTN_GETRUBIES");
            public static readonly L Free = new L("T_BTN_FREE");

            /// <summary>
            /// The To and From classes both hold a Team member. Their keys stay distinct,
            /// T_BTN_HERO_TO_TEAM and T_BTN_HERO_FROM_TEAM.
            /// </summary>
            public static class Hero {
                public static readonly L Hire = new L("T_BTN_HERO_HIRE");

                public static class To {
                    public static readonly L Team = new L("T_BTN_HERO_TO_TEAM");
                }

                public static class From {
                    public static readonly L Team = new L("T_BTN_HERO_FROM_TEAM");
                }
            }

            public static class Quest {
                public static readonly L Start = new L("T_BTN_QUEST_START");
                public static readonly L Complete = new L("T_BTN_QUEST_COMPLETE");
                public static readonly L Take = new L("T_BTN_QUEST_TAKE");
            }

            public static class Speedup {
                public static readonly L Free = new L("T_BTN_SPEEDUP_FREE");
            }

            public static class Inbattle {
                public static readonly L Buy = new L("T_BTN_INBATTLE_BUY");
            }

            public static class Food {
                public static readonly L Buy = new L("T_BTN_FOOD_BUY");
            }

            public static class Arenatoken {
                public static readonly L Buy = new L("T_BTN_ARENATOKEN_BUY");
            }

            public static class Gold {
                public static readonly L Buy = new L("T_BTN_GOLD_BUY");
            }

            public static class Getres {
                public static readonly L Mission = new L("T_BTN_GETRES_MISSION");
                public static readonly L Collection = new L("T_BTN_GETRES_COLLECTION");
                public static readonly L Gold = new L("T_BTN_GETRES_GOLD");
            }

            public static class Rating {
                public static readonly L Friend = new L("T_BTN_RATING_FRIEND");
                public static readonly L All = new L("T_BTN_RATING_ALL");
                public static readonly L Findme = new L("T_BTN_RATING_FINDME");
                public static readonly L Top = new L("T_BTN_RATING_TOP");
            }

            public static class Stage {
                public static readonly L Restore = new L("T_BTN_STAGE_RESTORE");
            }

            public static class Hire {
                public static readonly L For = new L("T_BTN_HIRE_FOR");
            }

            /// <summary>
            /// Clan is a class name here and also a field name in Tab.Chat. They live in different
            /// enclosing types, so they do not clash.
            /// </summary>
            public static class Clan {
                public static readonly L Change = new L("T_BTN_CLAN_CHANGE");
                public static readonly L Create = new L("T_BTN_CLAN_CREATE");
                public static readonly L Search = new L("T_BTN_CLAN_SEARCH");
                public static readonly L Find = new L("T_BTN_CLAN_FIND");
                public static readonly L Done = new L("T_BTN_CLAN_DONE");
                public static readonly L Cancel = new L("T_BTN_CLAN_CANCEL");

                public static class Action {
                    public static readonly L Leader = new L("T_BTN_CLAN_ACTION_LEADER");
                    public static readonly L Promote = new L("T_BTN_CLAN_ACTION_PROMOTE");
                    public static readonly L Demote = new L("T_BTN_CLAN_ACTION_DEMOTE");
                    public static readonly L Kick = new L("T_BTN_CLAN_ACTION_KICK");
                    public static readonly L Invite = new L("T_BTN_CLAN_ACTION_INVITE");
                    public static readonly L Accept = new L("T_BTN_CLAN_ACTION_ACCEPT");
                }

                public static class Help {
                    public static readonly L Accept = new L("T_BTN_CLAN_HELP_ACCEPT");
                    public static readonly L Send = new L("T_BTN_CLAN_HELP_SEND");
                    public static readonly L Get = new L("T_BTN_CLAN_HELP_GET");
                }

                public static class Request {
                    public static readonly L Accept = new L("T_BTN_CLAN_REQUEST_ACCEPT");
                    public static readonly L Decline = new L("T_BTN_CLAN_REQUEST_DECLINE");
                }

                public static class Join {
                    public static readonly L Open = new L("T_BTN_CLAN_JOIN_OPEN");
                    public static readonly L Closed = new L("T_BTN_CLAN_JOIN_CLOSED");
                }

                public static class Fort {
                    public static readonly L Go = new L("T_BTN_CLAN_FORT_GO");
                }
            }

            public static class Ship {
                public static readonly L Upgrade = new L("T_BTN_SHIP_UPGRADE");
                public static readonly L Next = new L("T_BTN_SHIP_NEXT");
            }

            public static class Equip {
                public static readonly L Equipall = new L("T_BTN_EQUIP_EQUIPALL");
                public static readonly L On = new L("T_BTN_EQUIP_ON");
                public static readonly L Off = new L("T_BTN_EQUIP_OFF");
                public static readonly L Get = new L("T_BTN_EQUIP_GET");
                public static readonly L Okay = new L("T_BTN_EQUIP_OKAY");
                public static readonly L Reset = new L("T_BTN_EQUIP_RESET");
                public static readonly L Forge = new L("T_BTN_EQUIP_FORGE");
                public static readonly L Craft = new L("T_BTN_EQUIP_CRAFT");
                public static readonly L Continue = new L("T_BTN_EQUIP_CONTINUE");
                public static readonly L Cancel = new L("T_BTN_EQUIP_CANCEL");
            }

            public static class Arena {
                public static readonly L Refresh = new L("T_BTN_ARENA_REFRESH");
                public static readonly L Change = new L("T_BTN_ARENA_CHANGE");
                public static readonly L Revenge = new L("T_BTN_ARENA_REVENGE");
                public static readonly L Replay = new L("T_BTN_ARENA_REPLAY");
                public static readonly L Sold = new L("T_BTN_ARENA_SOLD");
                public static readonly L Go = new L("T_BTN_ARENA_GO");
            }

            public static class Lootbox {
                public static readonly L Video = new L("T_BTN_LOOTBOX_VIDEO");
            }

            public static class Chat {
                public static readonly L Send = new L("T_BTN_CHAT_SEND");
                public static readonly L Findclan = new L("T_BTN_CHAT_FINDCLAN");
            }

            public static class Error {
                public static readonly L Update = new L("T_BTN_ERROR_UPDATE");
                public static readonly L Retry = new L("T_BTN_ERROR_RETRY");
                public static readonly L Restart = new L("T_BTN_ERROR_RESTART");
            }
        }

        /// <summary>
        /// Keys in this group start with T_TAB_, following the same one-segment-per-level rule.
        /// </summary>
        public static class Tab {
            public static readonly L Character = new L("T_TAB_CHARACTER");
            public static readonly L Team = new L("T_TAB_TEAM");
            public static readonly L Inventory = new L("T_TAB_INVENTORY");
            public static readonly L Lawka = new L("T_TAB_LAWKA");
            public static readonly L Info = new L("T_TAB_INFO");
            public static readonly L Upgrade = new L("T_TAB_UPGRADE");
            public static readonly L Journal = new L("T_TAB_JOURNAL");
            public static readonly L Ratings = new L("T_TAB_RATINGS");
            public static readonly L Achivements = new L("T_TAB_ACHIVEMENTS");
            public static readonly L Mail = new L("T_TAB_MAIL");
            public static readonly L Skills = new L("T_TAB_SKILLS");
            public static readonly L Equip = new L("T_TAB_EQUIP");
            public static readonly L Forge = new L("T_TAB_FORGE");

            public static class Clan {
                /// <summary>
                /// Unlike the other suffixed fields, this key keeps the 0 and reads
                /// T_TAB_CLAN_CLAN0. C# forbids a member named after its enclosing class, which is
                /// Clan here.
                /// </summary>
                public static readonly L Clan0 = new L("T_TAB_CLAN_CLAN0");
                public static readonly L Tasks = new L("T_TAB_CLAN_TASKS");
                public static readonly L Achivements = new L("T_TAB_CLAN_ACHIVEMENTS");
                public static readonly L Fort = new L("T_TAB_CLAN_FORT");
                public static readonly L Enter = new L("T_TAB_CLAN_ENTER");
                public static readonly L Create = new L("T_TAB_CLAN_CREATE");
            }

            public static class Quests {
                public static readonly L Main = new L("T_TAB_QUESTS_MAIN");
                /// <summary>
                /// This suffix is dropped in the key, T_TAB_QUESTS_DAILY, because of the nested
                /// Daily class.
                /// </summary>
                public static readonly L Daily0 = new L("T_TAB_QUESTS_DAILY");

                public static class Daily {
                    public static readonly L Bonus = new L("T_TAB_QUESTS_DAILY_BONUS");
                }
            }

            public static class Arena {
                public static readonly L Goals = new L("T_TAB_ARENA_GOALS");
                public static readonly L Rating = new L("T_TAB_ARENA_RATING");
                public static readonly L Lawka = new L("T_TAB_ARENA_LAWKA");
                public static readonly L History = new L("T_TAB_ARENA_HISTORY");
            }

            public static class Chat {
                public static readonly L World = new L("T_TAB_CHAT_WORLD");
                public static readonly L Local = new L("T_TAB_CHAT_LOCAL");
                public static readonly L Clan = new L("T_TAB_CHAT_CLAN");
            }
        }

        /// <summary>
        /// These are plain shared instances with T_NAV_ keys and no arguments.
        /// </summary>
        public static class Nav {
            public static readonly L Team = new L("T_NAV_TEAM");
            public static readonly L Quests = new L("T_NAV_QUESTS");
            public static readonly L Journal = new L("T_NAV_JOURNAL");
            public static readonly L Clans = new L("T_NAV_CLANS");
            public static readonly L Map = new L("T_NAV_MAP");
            public static readonly L Village = new L("T_NAV_VILLAGE");
        }

        /// <summary>
        /// Notify nests one class per topic, so Name.Title maps to T_NOTIFY_NAME_TITLE.
        /// </summary>
        public static class Notify {
            public static class Name {
                public static readonly L Title = new L("T_NOTIFY_NAME_TITLE");
                public static readonly L Changed = new L("T_NOTIFY_NAME_CHANGED");
                public static readonly L Notchanged = new L("T_NOTIFY_NAME_NOTCHANGED");
                public static readonly L Error = new L("T_NOTIFY_NAME_ERROR");
            }

            public static class Billing {
                public static readonly L Title = new L("T_NOTIFY_BILLING_TITLE");
                public static readonly L Unsuccessful = new L("T_NOTIFY_BILLING_UNSUCCESSFUL");
            }

            public static class Ad {
                public static readonly L Unsuccessful = new L("T_NOTIFY_AD_UNSUCCESSFUL");
            }

            public static class Video {
                public static readonly L Unavailable = new L("T_NOTIFY_VIDEO_UNAVAILABLE");
            }
        }

        public static class Loader {
            /// <summary>
            /// Fills {0} and {1} with its two arguments. If the key is absent, DownloadAssets(1, 5)
            /// reads T_LOADER_DOWNLOADASSETS{1}, {5}.
            /// </summary>
            public static L DownloadAssets(object a, object b) { return new L("T_LOADER_DOWNLOADASSETS", a, b); }
            public static readonly L Indexer = new L("T_LOADER_INDEXER");
            public static readonly L InitLib = new L("T_LOADER_INITLIB");
            /// <summary>
            /// This is a field of Loader and does not refer to the L.SetLanguage method. The two
            /// names live in different type scopes.
            /// </summary>
            public static readonly L SetLanguage = new L("T_LOADER_SETLANGUAGE");
            public static readonly L LoadAssets = new L("T_LOADER_LOADASSETS");
        }

        public static class Error {
            public static class Msg {
                /// <summary>
                /// Underscores in member names carry straight into the key: Something_went_wrong
                /// gives T_ERROR_MSG_SOMETHING_WENT_WRONG.
                /// </summary>
                public static readonly L Something_went_wrong = new L("T_ERROR_MSG_SOMETHING_WENT_WRONG");
                public static readonly L Network = new L("T_ERROR_MSG_NETWORK");
                public static readonly L Maintence = new L("T_ERROR_MSG_MAINTENCE");

                public static class Update {
                    public static readonly L Required = new L("T_ERROR_MSG_UPDATE_REQUIRED");
                }
                public static class Loading {
                    /// <summary>
                    /// A field named Error is allowed here because its immediately enclosing type
                    /// is Loading, not the outer Error class. The key is T_ERROR_MSG_LOADING_ERROR.
                    /// </summary>
                    public static readonly L Error = new L("T_ERROR_MSG_LOADING_ERROR");
                }
            }
        }

        public static class Journal {
            public static L Title(int a) { return new L("T_JOURNAL_TITLE_" + a); }
            public static L Desc(int a) { return new L("T_JOURNAL_DESC_" + a); }
            /// <summary>
            /// Comment(2, 7) looks up T_JOURNAL_COMMENT_2_7, while Title and Desc put a single
            /// number at the end of their keys.
            /// </summary>
            public static L Comment(int a, int b) { return new L("T_JOURNAL_COMMENT_" + a + "_" + b); }
        }

        public static class Spinner {
            /// <summary>
            /// A fixed key with no arguments, T_SPINNER_WAIT, shared by every caller.
            /// </summary>
            public static readonly L Wait = new L("T_SPINNER_WAIT");
        }

        public static class Coregame {
            public static readonly L Dodge = new L("T_COREGAME_DODGE");

            public static class Click {
                public static class To {
                    /// <summary>
                    /// The three nested levels spell out the key path, so
                    /// Coregame.Click.To.Continue maps to T_COREGAME_CLICK_TO_CONTINUE.
                    /// </summary>
                    public static readonly L Continue = new L("T_COREGAME_CLICK_TO_CONTINUE");
                }
            }
        }
    }
}
