/*
 * Collection item whose numeric value is its level, which server JSON sets. InitLibItem builds
 * upgrade info and precomputes the bonus list for each level. The current bonuses, next bonuses
 * and large asset key then follow the level reactively. The static helpers pick collections for
 * the current ship level and sum bonuses across all collections.
 */
using System.Collections.Generic;
using System.Linq;
using library.item.libraryItem;
using library.item.libraryItem.collectionLevels;
using state.assetkey;
using state.reject;
using state.utils;
using state.wheretoget;
using system.stat;
using ui.x.prop;
using utils.lang;
using utils.SimpleJSON;

namespace state.items {
    public class SCollection : SBaseItem<LibraryItemCollection> {
        public Prop<string> AssetKeyLarge;

        public int MaxLevel;
        public Prop<List<Pair<SBonus,double>>> CurLevelBonuses;

        public Upgradable<CollectionLevel> LevelInfo;
        public Prop<List<Pair<SBonus, double>>> NextLevelBonuses;

        public SCollection(LibraryItemCollection libItem) : base(libItem) {
        }

        /// <summary>
        /// A stat event is sent only when the level rises. The same or a lower level is not
        /// reported.
        /// </summary>
        public override void UpdateFromJson(JSONNode item) {
            var oldLevel = NumValue.Get();
            NumValue.Set(item["level"]);

            if (oldLevel < NumValue.Get()) {
                StatEvents.Complete.Collection(TypeId, NumValue.Get());
            }
        }

        public override void InitLibItem() {
            LevelInfo = new Upgradable<CollectionLevel>(
                LibItem.Levels,
                item => item.Level,
                NumValue,
                item => item.Requirements,
                item => item.Cost);

            // bonusByLvl has MaxLevel+1 slots so it can be indexed directly by level. Example:
            // library levels 0 to 3 give an array of 4. A level absent from the library leaves its
            // slot null.
            MaxLevel = LibItem.Levels.Max(libItem => libItem.Level);

            var bonusByLvl = new List<Pair<SBonus, double>>[MaxLevel + 1];
            LibItem.Levels.ForEach((item) => {
                bonusByLvl[item.Level] = item.BonusList.Select(libBonus => new Pair<SBonus, double> {
                    First = GameState.OfTypeId<SBonus>(libBonus.BonusId),
                    Second = libBonus.Value,
                }).ToList();
            });

            CurLevelBonuses = NumValue.Map(lvl => bonusByLvl[lvl]);
            // At MaxLevel there is no next level, so an empty list is returned instead of reading
            // past the end of the array.
            NextLevelBonuses = NumValue.Map(lvl => lvl == MaxLevel ?
                new List<Pair<SBonus, double>>() :
                bonusByLvl[lvl + 1]);

            var typeId = TypeId;
            // Example: typeId 12 at level 2 gives "village.ship._12x2".
            AssetKeyLarge = NumValue.Map(lvl => "village.ship._" + typeId + "x" + lvl);
        }

        public override string AssetKey(AssetSize size) {
            return "village.col._" + TypeId + "." + size.Suffix;
        }

        public override List<ItemLocation> WhereToGet(RejectEntry requirement) {
            // Offers this collection as the source, with the single value from the requirement's
            // needed amount.
            return new List<ItemLocation>{new CollectionLocation(this, requirement.Needed.GetSingleValue()) };
        }

        public static IEnumerable<SCollection> ListForCurrentShip() {
            // Item 609's value is compared with each collection's ShipLevel. Only collections with
            // a LevelInfo.MaxLevel above 0 are kept, and they are ordered by the library Order.
            var shipLevel = GameState.OfTypeId(609).NumValue.Get();
            return GameState.ListAll<SCollection>()
                .Where(c => c.LibItem.ShipLevel == shipLevel && c.LevelInfo.MaxLevel > 0)
                .OrderBy(c => c.LibItem.Order);
        }

        /// <summary>
        /// Groups bonuses by SBonus instance, which works because every collection resolves bonuses
        /// through GameState's shared objects. Example: two collections giving bonus B 5 and 3
        /// yield one pair (B, 8).
        /// </summary>
        public static List<Pair<SBonus, double>> CurrentBonuses() {
            return GameState.ListAll<SCollection>()
                .SelectMany(c => c.CurLevelBonuses.Get())
                .GroupBy(b => b.First)
                .Select(p => new Pair<SBonus, double> {
                    First = p.Key,
                    Second = p.Select(pp => pp.Second).Sum()
                })
                .ToList();
        }
    }
}
