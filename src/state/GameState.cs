/*
 * Holds the client's game state as static singletons. InitFromLib reads library data once and
 * builds one state object per library item, keyed by type id, plus promo, split, daily and lootbox
 * data. UpdateState then applies a server snapshot to those objects and sub-states. InitFromLib
 * must run first, because UpdateState walks Splits and looks up Items and PromoEvents, which
 * InitFromLib fills. Other code reads items through OfTypeId, which throws on unknown ids, and
 * ListAll, which caches one list per type.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using library.item;
using library.item.libraryItem;
using library.promo;
using library.root;
using library.root.rootLevel;
using state.arena;
using state.chat;
using state.clan;
using state.daily;
using state.equip;
using state.items;
using state.lootbox;
using state.promo;
using state.skill;
using state.utils;
using state.video;
using system.stat;
using tutor.runner;
using UnityEngine;
using utils.lang;
using utils.SimpleJSON;
using ui.x.prop;

#endregion

namespace state {

    public static class GameState {

        /// <summary>
        /// Keyed by TypeId. A later library item with the same TypeId replaces the earlier one.
        /// </summary>
        private static readonly Dictionary<int, Item> Items = new Dictionary<int, Item>();
        /// <summary>
        /// UpdatePromos indexes this directly, so a server event whose type id is not in the
        /// library throws KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<int, PromoState> PromoEvents = new Dictionary<int, PromoState>();

        public static readonly AVar<string> Name = new AVar<string>(null);
        public static readonly AVar<bool> Notifications = new AVar<bool>(false);

        public static readonly UserProfile UserProfile = new UserProfile();

        public static bool LibInit = false;

        public static readonly MarkerManager MarkerManager = new MarkerManager();

        public static string AdvertisingId = null;
        public static bool AuthCompleted = false;

        public static readonly DailyBonusState DailyBonusState = new DailyBonusState();
        public static readonly DailyQuestState DailyQuestState = new DailyQuestState();
        public static readonly RewardVideoState RewardVideoState = new RewardVideoState();
        public static readonly ArenaState ArenaState = new ArenaState();
        public static readonly LootboxState LootboxState = new LootboxState();
        public static readonly ChatState ChatState = new ChatState();
        public static readonly ClanState ClanState = new ClanState();
        public static readonly ClanHelpState ClanHelpState = new ClanHelpState();
        public static readonly ClanMailState ClanMailState = new ClanMailState();
        public static readonly ForgeState Forge = new ForgeState();

        public static library.settings.Settings LibSettings;

        public static int MaxLevel;
        public static List<library.rootSplit.Split> Splits;

        /// <summary>
        /// Order matters here. Every item is placed in Items before any InitLibItem runs, because
        /// an item's init can look up others by type id, as SCollection does for its bonuses. Max
        /// throws InvalidOperationException if the library has no levels.
        /// </summary>
        public static void InitFromLib(LibRoot root) {
            MaxLevel = root.Level.Select(l => l.Level).Max();
            ClanHelpState.HelpRcvdLimit = root.Settings.Alliance.DailyHelp.LimitPerDay;

            root.Item.ForEach(item => {
                Items[item.TypeId] = ProcessItem(item);
            });

            // Casts every item to SBaseItem, which works because ProcessItem only creates
            // SBaseItem subclasses.
            Items.Values.ToList().ForEach(item => {
                ((SBaseItem)item).InitLibItem();
            });

            // ListAll caches its result, so the hero list built here is the one later callers get.
            // That list is complete only because Items is fully filled above.
            ListAll<SHero>().ForEach(h => h.InitMarker());


            utils.PlayerLevelsInfo.LevelLibData = root.Level;

            Splits = root.Split;

            foreach (var promoEvent in root.PromoEvent) {
                PromoEvents[promoEvent.TypeId] = new PromoState(promoEvent);
            }

            LibSettings = root.Settings;

            daily.DailyBonusState.DailyBonus = root.DailyBonus;
            daily.DailyBonusState.DailyBonusReward = root.DailyBonusReward;

            daily.DailyQuestState.DailyQuests = root.DailyQuest;

            LootboxState.InitLib(root.LootBox);

            MarkerManager.Init();

            Scenarios.Register(root.Tutorial);

            ui.layout.windows.journal.JournalManager.Init(root.Journal);

            state.skill.SkillLevelManager.Init(root.HeroSkillLevel);

            // Set last, so it becomes true only if every step above finished without throwing.
            LibInit = true;
        }

        /// <summary>
        /// Maps each library item kind to its state class. An unlisted kind throws and aborts
        /// InitFromLib before LibInit is set.
        /// </summary>
        private static Item ProcessItem(
            LibraryItem item) {
            switch (item.GetLibraryItemType()) {
                case LibraryItemType.Quest:
                    return new SQuest(item as LibraryItemQuest);
                case LibraryItemType.Achievement:
                    return new SAchievement(item as LibraryItemAchievement);
                case LibraryItemType.Bonus:
                    return new SBonus(item as LibraryItemBonus);
                case LibraryItemType.Hero:
                    return new SHero(item as LibraryItemHero);
                case LibraryItemType.HeroItem:
                    return new SHeroItem(item as LibraryItemHeroItem);
                case LibraryItemType.HeroSkill:
                    return new SSkill(item as LibraryItemHeroSkill);
                case LibraryItemType.Resource:
                    return new SResource(item as LibraryItemResource);
                case LibraryItemType.Refillable:
                    return new SRefillable(item as LibraryItemRefillable);
                case LibraryItemType.Mission:
                    return new SMission(item as LibraryItemMission);
                case LibraryItemType.Collection:
                    return new SCollection(item as LibraryItemCollection);
                case LibraryItemType.Stage:
                    return new SStage(item as LibraryItemStage);
                case LibraryItemType.Shop:
                    return new SShopItem(item as LibraryItemShop);
                case LibraryItemType.StageSlot:
                    return new SStageSlot(item as LibraryItemStageSlot);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Applies a server snapshot. An item with an unknown typeId is logged and skipped rather
        /// than failing the whole update. Any other exception from UpdateFromJson is swallowed and
        /// logged with the same message.
        /// </summary>
        public static void UpdateState(JSONNode node) {
            var items = node["items"].AsArray;

            chat.IdGen.InitR(node["id"].AsInt);

            foreach (JSONNode jsonItem in items) {
                var typeId = jsonItem["typeId"].AsInt;
                try {
                    ((SBaseItem)Items[typeId]).UpdateFromJson(jsonItem);
                } catch (Exception) {
                    Debug.Log("Key not found " + typeId);
                }
            }

            // Each object is dispatched on its "type" string, and types not listed are ignored.
            // "ally.helpChanged" is forwarded to Gs, which routes on the same string.
            var objects = node["objects"].AsArray;
            foreach (JSONNode jsonObject in objects) {
                var type = jsonObject["type"].Value;
                if (type == "dailyQuests") {
                    DailyQuestState.Update(jsonObject);
                }

                if (type == "videoReward") {
                    Video.UpdateAvailableFarmCount(new api.R.RewardVideoResponse(jsonObject));
                }

                if (type == "promoEvents") {
                    UpdatePromos(new api.R.GetPromoEventsResponse(jsonObject));
                }

                if (type == "userArena") {
                    ArenaState.UpdateState(jsonObject);
                }

                if (type == "lootBoxState") {
                    LootboxState.UpdateState(jsonObject["lootBoxList"]);
                }

                if (type == "ally.helpChanged") {
                    Gs.HandleChange(jsonObject);
                }
            }

            if (node["name"]) Name.Set(node["name"]);
            // Only changed split groups are reported to stats, and local storage remembers the
            // last reported group. Example: stored split 3 is group 1 and the server sends group
            // 2, so split_3=2 is reported and 2 is stored. A later update with group 2 reports
            // nothing.
            var lastSplits = system.storage.LocalStorage.LastSplits;
            if (node["split"] != null) {
                foreach (JSONNode splitNode in node["split"].AsArray) {
                    var splitId = splitNode["splitId"].AsInt;
                    var group = splitNode["group"].AsInt;

                    if (!lastSplits.ContainsKey(splitId) || lastSplits[splitId] != group) {
                        DStat.Profile.ChangeProfileValues("split_" + splitId, group);
                        lastSplits[splitId] = @group;
                    }
                    UserProfile.Splits[splitId] = @group;
                }
            }

            // Splits the server did not send get the library's default group. Groups already set
            // now or in earlier updates are kept.
            foreach (var split in Splits) {
                var id = split.Id;
                var group = split.DefaultGroup;
                if (!UserProfile.Splits.ContainsKey(id)) {
                    UserProfile.Splits[id] = group;
                }
            }


            Notifications.Set(node["notifications"]["global"].AsBool);

            Forge.ResetState(false);

            // Flushed once at the end, so all split changes queued above go out together.
            DStat.Profile.FlushProfileChanges();
        }

        public static void UpdatePromos(api.R.GetPromoEventsResponse resp) {
            foreach (var serverPromoEvent in resp.Events) {
                PromoEvents[serverPromoEvent.TypeId].Init(serverPromoEvent);
            }
        }

        /// <summary>
        /// Throws instead of returning null for an unknown id.
        /// </summary>
        public static Item OfTypeId(int typeId) {
            if (Items.ContainsKey(typeId)) return Items[typeId];
            throw new InvalidOperationException("Item " + typeId + " not found");
        }

        /// <summary>
        /// Returns null when the id exists but belongs to another item type, because of the as
        /// cast.
        /// </summary>
        public static T OfTypeId<T>(int typeId) where T : Item {
            return OfTypeId(typeId) as T;
        }

        /// <summary>
        /// The cache is never cleared, so each type's list reflects Items as they were at that
        /// type's first ListAll call.
        /// </summary>
        private static Dictionary<Type, object> _cacheByType = new Dictionary<Type, object>();

        /// <summary>
        /// Returns the same list instance on every call, so a caller that modifies it changes the
        /// cached list for everyone.
        /// </summary>
        public static List<T> ListAll<T>() where T : Item {
            if (!_cacheByType.ContainsKey(typeof(T))) {
                _cacheByType[typeof(T)] = Items.Values.Select(item => item as T).Where(item => item != null).ToList();
            }
            return _cacheByType[typeof(T)] as List<T>;
        }

        /// <summary>
        /// Builds a new list on each call.
        /// </summary>
        public static List<PromoState> ListPromos() {
            return PromoEvents.Values.ToList();
        }
    }

}
