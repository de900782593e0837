/*
 * Turns one parsed JSON configuration object into a tree of read-only typed models. The LibRoot
 * constructor reads each top-level key in turn, builds one model per array element and appends it,
 * so every list keeps the order of its JSON array. Single objects such as settings go whole to
 * their own constructors, which parse further down in the same way. No state is shared between
 * sections. After construction the field references cannot be reassigned, but the lists they point
 * to are still mutable.
 */
namespace library.root {
    using System.Collections.Generic;
    using library.dailyBonus;
    using library.heroLevelData;
    using library.heroSkillLevel;
    using library.item;
    using library.lootBox;
    using library.promo;
    using library.root.rootJournal;
    using library.root.rootLevel;
    using library.rootSplit;
    using library.settings;
    using library.tutorialItem;
    using utils.SimpleJSON;

    /// <summary>
    /// All data is read once in the constructor, and this class has no method to reload or change
    /// it, so new configuration data needs a new LibRoot instance.
    /// </summary>
    public class LibRoot {
        public readonly List<DailyQuest> DailyQuest;

        public readonly List<LootBox> LootBox;

        public readonly List<DailyBonusPeriod> DailyBonus;

        public readonly List<DailyBonusReward> DailyBonusReward;

        public readonly List<TemporaryPromoEvent> PromoEvent;

        public readonly List<LibraryItem> Item;
        public readonly List<BillingItem> Billing;
        public readonly List<TutorialItem> Tutorial;
        public readonly List<Split> Split;

        public readonly List<HeroLevelData> HeroLevel;

        public readonly List<HeroSkillLevel> HeroSkillLevel;
        public readonly Settings Settings;
        public readonly List<UserLevel> Level;
        public readonly List<JournalItem> Journal;

        /// <summary>
        /// Expects config to be the root JSON object and reads the sections in a fixed order; if
        /// any nested constructor throws, the exception leaves this constructor and no LibRoot is
        /// produced.
        /// </summary>
        public LibRoot(JSONNode config) {
            DailyQuest = new List<DailyQuest>();
            // Unlike promoEvent below, this key is read without a presence check, so the
            // configuration is expected to carry it.
            var tmpDailyQuestList = config["dailyQuest"].AsArray;

            foreach (JSONNode tmpData in tmpDailyQuestList) {
                var tmpModel = new DailyQuest(tmpData);
                if (tmpModel != null) {
                    DailyQuest.Add(tmpModel);
                }
            }

            LootBox = new List<LootBox>();
            var tmpLootBoxList = config["lootBox"].AsArray;

            foreach (JSONNode tmpData in tmpLootBoxList) {
                var tmpModel = new LootBox(tmpData);
                if (tmpModel != null) {
                    LootBox.Add(tmpModel);
                }
            }

            DailyBonus = new List<DailyBonusPeriod>();
            var tmpDailyBonusList = config["dailyBonus"].AsArray;

            foreach (JSONNode tmpData in tmpDailyBonusList) {
                var tmpModel = new DailyBonusPeriod(tmpData);
                if (tmpModel != null) {
                    DailyBonus.Add(tmpModel);
                }
            }

            DailyBonusReward = new List<DailyBonusReward>();
            var tmpDailyBonusRewardList = config["dailyBonusReward"].AsArray;

            foreach (JSONNode tmpData in tmpDailyBonusRewardList) {
                var tmpModel = new DailyBonusReward(tmpData);
                if (tmpModel != null) {
                    DailyBonusReward.Add(tmpModel);
                }
            }

            PromoEvent = new List<TemporaryPromoEvent>();

            // promoEvent is optional: SimpleJSON's indexer yields a node that compares equal to
            // null when the key is absent, so the loop is skipped and PromoEvent stays an empty
            // list rather than null.
            if (config["promoEvent"] != null) {
                var tmpPromoEventList = config["promoEvent"].AsArray;

                foreach (JSONNode tmpData in tmpPromoEventList) {
                    var tmpModel = new TemporaryPromoEvent(tmpData);
                    if (tmpModel != null) {
                        PromoEvent.Add(tmpModel);
                    }
                }
            }

            Item = new List<LibraryItem>();
            var tmpItemList = config["item"].AsArray;

            foreach (JSONNode tmpData in tmpItemList) {
                // Items come from a factory instead of a constructor, and any entry for which
                // FromJSON returns null is dropped; with 5 array entries and one null result, Item
                // ends up with 4 elements and later items shift down one index.
                var tmpModel = LibraryItem.FromJSON(tmpData);
                if (tmpModel != null) {
                    Item.Add(tmpModel);
                }
            }

            Billing = new List<BillingItem>();
            var tmpBillingList = config["billing"].AsArray;

            foreach (JSONNode tmpData in tmpBillingList) {
                var tmpModel = new BillingItem(tmpData);
                if (tmpModel != null) {
                    Billing.Add(tmpModel);
                }
            }

            Tutorial = new List<TutorialItem>();
            var tmpTutorialList = config["tutorial"].AsArray;

            foreach (JSONNode tmpData in tmpTutorialList) {
                // Same factory pattern as Item: a null from TutorialItem.FromJSON drops that
                // entry, so Tutorial can be shorter than the tutorial array.
                var tmpModel = TutorialItem.FromJSON(tmpData);
                if (tmpModel != null) {
                    Tutorial.Add(tmpModel);
                }
            }

            Split = new List<Split>();
            var tmpSplitList = config["split"].AsArray;

            foreach (JSONNode tmpData in tmpSplitList) {
                var tmpModel = new Split(tmpData);
                if (tmpModel != null) {
                    Split.Add(tmpModel);
                }
            }

            HeroLevel = new List<HeroLevelData>();
            var tmpHeroLevelList = config["heroLevel"].AsArray;

            foreach (JSONNode tmpData in tmpHeroLevelList) {
                var tmpModel = new HeroLevelData(tmpData);
                if (tmpModel != null) {
                    HeroLevel.Add(tmpModel);
                }
            }

            HeroSkillLevel = new List<HeroSkillLevel>();
            var tmpHeroSkillLevelList = config["heroSkillLevel"].AsArray;

            foreach (JSONNode tmpData in tmpHeroSkillLevelList) {
                var tmpModel = new HeroSkillLevel(tmpData);
                if (tmpModel != null) {
                    HeroSkillLevel.Add(tmpModel);
                }
            }

            // settings is a single object, not an array, so it produces exactly one Settings
            // instance, which parses its own nested sections.
            Settings = new Settings(config["settings"]);
            Level = new List<UserLevel>();
            var tmpLevelList = config["level"].AsArray;

            foreach (JSONNode tmpData in tmpLevelList) {
                var tmpModel = new UserLevel(tmpData);
                if (tmpModel != null) {
                    Level.Add(tmpModel);
                }
            }

            Journal = new List<JournalItem>();
            var tmpJournalList = config["journal"].AsArray;

            foreach (JSONNode tmpData in tmpJournalList) {
                var tmpModel = new JournalItem(tmpData);
                if (tmpModel != null) {
                    Journal.Add(tmpModel);
                }
            }
        }
    }
}
