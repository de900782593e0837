/*
 * Holds the forge selection of hero item copies, which are combined in pairs, and derives every
 * displayed value from it. Each public mutator changes the selection, active item, tab or sort
 * order and then calls UpdateState. UpdateState rebuilds the pair counts, costs, chance, button
 * flags and the item list filtered by the type passed to SetTypeFilter. Crafting runs CheckHeroes,
 * then ResourceCheck, then Craft, which sends the chosen copies through RpcLock.CraftItems.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using library.item.libraryItem.heroItem;
using state.items;
using state.reject;
using ui.managers;
using ui.rpc;
using ui.x.prop;
using utils.lang;
using system.localization;

namespace state.equip
{
    public class ForgeState
    {
        /// <summary>
        /// Maps a tab index to a slot index, so tab 1 shows slot 2. Tab 4 skips slot filtering, so
        /// its -1 is never compared.
        /// </summary>
        private static readonly int[] TabMapping = { 0, 2, 1, 3, -1, 4, 5 };
        /// <summary>
        /// Maps each selected item to the number of its copies chosen; a craft consumes them two at
        /// a time.
        /// </summary>
        private readonly Dictionary<SHeroItem, int> _selItems = new();
        private int _activeTab = 0;
        /// <summary>
        /// Sets the level used for costs and greys out rows that don't match it; null when nothing
        /// is picked.
        /// </summary>
        private SHeroItem _activeItem;
        private bool _reverseOrder;
        public readonly AVar<List<ForgeListEntry>> ForgeItems = new AVar<List<ForgeListEntry>>(null);
        public readonly AVar<bool>[] ForgeActiveTab = new AVar<bool>[5];
        public readonly AVar<bool>[] ForgeInactiveTab = new AVar<bool>[5];

        public readonly AVar<L> SourceCount = new AVar<L>(null);
        public readonly AVar<L> TargetCount = new AVar<L>(null);
        public readonly AVar<bool> CanMax = new AVar<bool>(false);
        public readonly AVar<bool> CanPlus10 = new AVar<bool>(false);
        public readonly AVar<bool> CanPlus2 = new AVar<bool>(false);
        public readonly AVar<bool> CanReset = new AVar<bool>(false);
        public readonly AVar<int> GoldChance = new AVar<int>(0);
        public readonly AVar<int> GoldCost = new AVar<int>(0);
        public readonly AVar<int> RubyCost = new AVar<int>(0);
        public readonly AVar<SHeroItem> SelectedItem = new AVar<SHeroItem>(null);
        public readonly AVar<L> SelAmount = new AVar<L>(null);
        private HeroEquipType _typeFilter;

        /// <summary>
        /// Fills the tab flags and sets an empty list so ForgeItems is not null before the first
        /// UpdateState.
        /// </summary>
        public ForgeState()
        {
            for (int i = 0; i < 5; i++)
            {
                ForgeActiveTab[i] = new AVar<bool>(false);
                ForgeInactiveTab[i] = new AVar<bool>(false);
            }

            ForgeItems.Set(new List<ForgeListEntry>());
        }

        public void SetTypeFilter(HeroEquipType type)
        {
            _typeFilter = type;
        }
        
        /// <summary>
        /// The current tab is kept unless resetTab is true.
        /// </summary>
        public void ResetState(bool resetTab)
        {
            if (resetTab)
                _activeTab = 0;
            _reverseOrder = false;
            _selItems.Clear();
            _activeItem = null;
            UpdateState();
        }

        /// <summary>
        /// Clicking a selected item deselects it, and if it was active the first remaining key
        /// becomes active. Clicking a new item makes it active.
        /// </summary>
        public void PickItem(SHeroItem item)
        {
            if (_selItems.ContainsKey(item))
            {
                _selItems.Remove(item);
                if (_activeItem == item)
                    _activeItem = _selItems.Count > 0 ? _selItems.First().Key : null;
            }
            else
            {
                _activeItem = item;
                var itemTotalAmount = item.TotalAmount;
                if (itemTotalAmount == 1)
                {
                    _selItems[item] = 1;
                }
                else
                {
                    var total = _selItems.Values.Sum();
                    // Adding 2 to an even total and 1 to an odd total leaves the total even. A
                    // total of 1 plus a multi-copy item becomes 2, and a total of 0 also becomes
                    // 2.
                    _selItems[item] = total % 2 == 0 ? 2 : 1;
                }
            }

            UpdateState();
        }

        public void Plus(int amount)
        {
            var availible = _activeItem.TotalAmount;

            // -1 means maximum: every selected item is raised to its TotalAmount.
            if (amount == -1)
            {
                var toReset = _selItems.Keys.ToList();
                toReset.ForEach(k=>_selItems[k] = k.TotalAmount);
            }
            else
            {
                // Clamping to the remaining room makes the round-robin loop end. With A at 2 of 3
                // and B at 1 of 5, a +10 request is clamped to 5, which adds 1 to A and 4 to B.
                var maxTotal = _selItems.Select(e => e.Key.TotalAmount - e.Value).Sum();
                if (amount > maxTotal)
                    amount = maxTotal;
                var toAdd = _selItems.Keys.ToList();

                int i = 0;
                while (amount > 0)
                {
                    var key = toAdd[i];
                    i++;
                    if (i == toAdd.Count)
                        i = 0;
                    if (_selItems[key] < key.TotalAmount)
                    {
                        _selItems[key] =  _selItems[key] + 1;
                        amount--;
                    }
                }
            }
            
            UpdateState();
        }

        public void Reset()
        {
            _selItems.Clear();
            _activeItem = null;
            UpdateState();
        }

        public void Tab(int ix)
        {
            _activeTab = ix;
            UpdateState();
        }

        public void ToggleSort()
        {
            _reverseOrder = !_reverseOrder;
            UpdateState();
        }

        /// <summary>
        /// When an item's selected count exceeds its NumValue, the lowest hero ids in UsedForHeroes
        /// cover the excess. An odd total leaves one copy unconsumed, so the highest id is dropped,
        /// which matches the trim in Craft.
        /// </summary>
        private List<int> HeroesToUnequip()
        {
            var heroes = new List<int>();
            foreach (var kv in _selItems)
            {
                var available = kv.Key.NumValue.Get();
                if (kv.Value > available)
                    heroes.AddRange(kv.Key.UsedForHeroes.OrderBy(i => i).Take(kv.Value - available));
            }

            heroes.Sort();
            var total = _selItems.Sum(kv => kv.Value);

            if (total % 2 != 0 && heroes.Count > 0)
                heroes.RemoveAt(heroes.Count - 1);
            return heroes;
        }

        public void CheckHeroes(bool ruby)
        {
            var total = _selItems.Sum(kv => kv.Value);
            // A single copy can't form a pair, so the missing-item dialog asks for one more of the
            // active item.
            if (total == 1)
            {
                MWindow.MissingForCollection(new RejectEntry(_activeItem, 1), true);
                return;
            }

            var toUnequip = HeroesToUnequip();
            if (toUnequip.Count > 0)
                MWindow.CraftWarn(toUnequip, _activeItem, ruby);
            else
                ResourceCheck(ruby);
        }

        public void ResourceCheck(bool ruby)
        {
            
            // Both the balance and the cost follow the ruby flag. Short gold opens the
            // missing-resource dialog with the cost; short rubies open their own dialog.
            var currency = GameState.OfTypeId(ruby ? 2 : 3).NumValue.Get();
            var cost = ruby ? RubyCost.Get() : GoldCost.Get();
            if (cost > currency)
                if (ruby)
                    MWindow.NoRubies();
                else
                    MWindow.MissingForCollection(new RejectEntry(GameState.OfTypeId(3), cost), true);
            else
                Craft(ruby);
        }

        private void Craft(bool ruby)
        {
            // Each triplet holds type id, copy count and hero id. Free stock uses hero id 0, and
            // each equipped copy gets its own entry with its hero.
            var items = new List<Triplet<int, int, int>>();
            foreach (var kv in _selItems)
            {
                var item = kv.Key;
                var amount = kv.Value;
                var available = item.NumValue.Get();
                if (available >= amount)
                    items.Add(new Triplet<int, int, int>(item.TypeId, amount, 0));
                else
                {
                    
                    items.Add(new Triplet<int, int, int>(item.TypeId, available, 0));
                    var heroesWithItem = item.UsedForHeroes.OrderBy(i => i).ToList();
                    for (int i = 0; i < amount - available; i++)
                        items.Add(new Triplet<int, int, int>(item.TypeId, 1, heroesWithItem[i]));
                }
            }

            // Sorting by hero id puts stock first, so an odd total trims an equipped copy. For
            // example, A selected 3 with 1 free copy and heroes 7 and 9 gives
            // (A,1,0),(A,1,7),(A,1,9), and (A,1,9) is removed.
            items = items.OrderBy(i => i.Third).ToList();
            if (items.Select(i => i.Second).Sum() % 2 != 0)
            {
                var last = items[^1];
                if (last.Second == 1)
                    items.RemoveAt(items.Count - 1);
                else
                    items[^1] = new Triplet<int, int, int>(last.First, last.Second - 1, last.Third);
            }


            RpcLock.CraftItems(items, ruby ? "ruby" : "gold", resp =>
            {
                if (resp.Items.Count > 0)
                    MWindow.CraftOk(GameState.OfTypeId<SHeroItem>(resp.Items[0].TypeId), resp.Items.Select(i => i.Amount).Sum(), resp.Broken * 2);
                else
                    MWindow.CraftFail(resp.Broken * 2);
            });
        }

        private void UpdateState()
        {
            for (int i = 0; i < 5; i++)
            {
                ForgeActiveTab[i].Set(i == _activeTab);
                ForgeInactiveTab[i].Set(i != _activeTab);
            }

            var total = _selItems.Sum(kv => kv.Value);
            SourceCount.Set(L.Fixed(total + "/2"));
            // total / 2 is the pair count, so 5 copies show 5/2 with a target of 2.
            TargetCount.Set((L)(total / 2));

            var itemLvl = _activeItem == null ? 1 : _activeItem.LibItem.Level;
            // Uses the settings row for the active item's level, or level 1 if nothing is active;
            // First throws if that row is missing.
            var row = GameState.LibSettings.HeroItemUpgrade.First(i => i.Level == itemLvl);
            // The 0.001 offset means a product that lands just below a whole number still
            // truncates to that number.
            GoldChance.Set((int)(row.Chance * 100 + 0.001));
            GoldCost.Set(row.Gold * (total / 2));
            RubyCost.Set(row.Ruby * (total / 2));

            var selTotal = _selItems.Values.Sum();
            var selMax = _selItems.Sum(v => v.Key.TotalAmount);
            // 4 selected out of a combined 12 allows +2 but not +10, because 14 exceeds 12.
            CanPlus2.Set(selTotal + 2 <= selMax);
            CanPlus10.Set(selTotal + 10 <= selMax);
            CanMax.Set(selTotal < selMax);
            CanReset.Set(_selItems.Count > 0);
            SelAmount.Set((L)selTotal);
            SelectedItem.Set(_activeItem);
            var allItems = GameState.ListAll<SHeroItem>().Where(i => i.TotalAmount > 0 && i.LibItem.HeroEquipType == _typeFilter);
            if (_activeTab != 4)
                allItems = allItems.Where(i => i.LibItem.Slot == TabMapping[_activeTab]);
            // The default order is highest level first, then descending TypeId; the toggle makes
            // both ascending.
            if (_reverseOrder)
                allItems = allItems.OrderBy(i => i.LibItem.Level)
                    .ThenBy(i => i.LibItem.TypeId);
            else
                allItems = allItems.OrderByDescending(i => i.LibItem.Level)
                    .ThenByDescending(i => i.LibItem.TypeId);
            ForgeItems.Set(allItems
                .Select(src => new ForgeListEntry
                {
                    Item = src,
                    FrameAssetKey = src.BackAssetKey(assetkey.AssetSize.Normal),
                    ItemAssetKey = src.AssetKey(assetkey.AssetSize.Normal),
                    StarsAssetKey = src.StarsAssetKey(assetkey.AssetSize.Normal),
                    Amount = src.TotalAmount,
                    Equipped = src.UsedForHeroes.Count > 0,
                    Mark = _selItems.ContainsKey(src),
                    Inactive = IsInactive(src),
                }).ToList());
        }

        private bool IsInactive(SHeroItem item)
        {
            // With no active item, no row is inactive.
            return _activeItem != null && (item.LibItem.HeroEquipType != _activeItem.LibItem.HeroEquipType
                                           || item.LibItem.Slot != _activeItem.LibItem.Slot
                                           || item.LibItem.Level != _activeItem.LibItem.Level);
        }

        /// <summary>
        /// Adds TotalAmount across all items one level below with the same slot and type, so 1 + 1
        /// gives true.
        /// </summary>
        public bool IsCraftable(SHeroItem sHeroItem)
        {
            var prev = GameState.ListAll<SHeroItem>()
                .Where(i => i.LibItem.Level == sHeroItem.LibItem.Level - 1
                            && i.LibItem.Slot == sHeroItem.LibItem.Slot
                            && i.LibItem.HeroEquipType == sHeroItem.LibItem.HeroEquipType)
                .Select(i => i.TotalAmount).Sum();
            return prev > 1;
        }

        /// <summary>
        /// Selects two copies of the first matching item if it has them, otherwise one copy each of
        /// the first two. With fewer than two copies in total, the indexing throws.
        /// </summary>
        public void SetupItem(SHeroItem prevItem)
        {
            var items = GameState.ListAll<SHeroItem>().Where(i => i.LibItem.Level == prevItem.LibItem.Level
                                                                    && i.LibItem.Slot == prevItem.LibItem.Slot
                                                                    && i.LibItem.HeroEquipType == prevItem.LibItem.HeroEquipType
                                                                    && i.TotalAmount > 0).ToList();
            _selItems.Clear();
            _activeItem = null;
            if (items[0].TotalAmount >= 2)
            {
                _selItems[items[0]] = 2;
                _activeItem = items[0];
            }
            else
            {
                _selItems[items[0]] = 1;
                _selItems[items[1]] = 1;
                _activeItem = items[0];
            }

            UpdateState();
        }
    }
}
