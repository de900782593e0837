/*
 * Answers equipment questions for a hero by querying every SHeroItem in GameState. Eligibility
 * combines a positive NumValue, a class match through IsSameClass and the slot index, and for
 * auto-equip and slot markers also compares PLvl with the hero level. It also reads stage slot
 * reward tables by choosing the level band that contains the team level, and it maps slot indices
 * to titles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using library.item.libraryItem.hero;
using library.item.libraryItem.heroItem;
using state.items;
using state.utils;
using ui.x.prop;
using system.localization;

namespace state.equip
{
    public static class EquipUtils
    {
        public static AVar<bool> EquipmentChanged = new AVar<bool>(false);
        private static L[] SlotTitles = new L[6]
        {
            L.Wnd.Title.Weapon,
            L.Wnd.Title.Chest,
            L.Wnd.Title.Head,
            L.Wnd.Title.Feet,
            L.Wnd.Title.Arms,
            L.Wnd.Title.Misc,
        };
        
        /// <summary>
        /// Lists owned items of the hero's class for one slot, highest Level first with TypeId
        /// breaking ties, and puts the equipped item at index 0.
        /// </summary>
        public static EquipForSlot GetEquipmentForSlot(SHero hero, int slotIx)
        {
            var heroPirateClass = hero.LibItem.HeroPirateClass;
            var forSlot = GameState.ListAll<SHeroItem>()
                .Where(e => e.NumValue.Get() > 0 && IsSameClass(heroPirateClass, e.LibItem.HeroEquipType) && e.LibItem.Slot == slotIx)
                .OrderByDescending(e => e.LibItem.Level)
                .ThenBy(e => e.LibItem.TypeId).ToList();

            
            var equippedItem = hero.Slots[slotIx].Item.Get();
            
            if (equippedItem != null)
            {
                // Remove then Insert puts the equipped item first even if the filter left it out;
                // in that case Remove just returns false.
                forSlot.Remove(equippedItem);
                forSlot.Insert(0, equippedItem);
            }

            return new()
            {
                EquippedItem = equippedItem,
                Items = forSlot,
            };
        }

        /// <summary>
        /// Covers slots 0 to 3 only, starting each slot from its equipped item; the strict
        /// less-than keeps the earlier item when levels are equal. Only slots that hold an item add
        /// a TypeId, so result positions need not match slot numbers.
        /// </summary>
        public static List<int> EquipAllItems(SHero hero)
        {
            var equip = new List<int>();
            int heroLvl = hero.Level.NumValue.Get();
            var items = GameState.ListAll<SHeroItem>()
                .Where(e => e.NumValue.Get() > 0 && IsSameClass(hero.LibItem.HeroPirateClass, e.LibItem.HeroEquipType)
                && e.LibItem.PLvl <= heroLvl).ToList();
            for (int i = 0; i < 4; i++)
            {
                var cur = hero.Slots[i].Item.Get();
                foreach (var item in items.Where(item => item.LibItem.Slot == i))
                {
                    if (cur == null || cur.LibItem.Level < item.LibItem.Level)
                        cur = item;
                }          
                if (cur != null)
                    equip.Add(cur.TypeId);
            }
            
            return equip;
        }

        public static bool SlotMarker(int slotId, SHero hero, int heroLvl, SHeroItem curItem)
        {
            // DefaultIfEmpty(0) stops Max from throwing when nothing qualifies, so max is 0 in
            // that case.
            var max = GameState.ListAll<SHeroItem>()
                .Where(e => e.NumValue.Get() > 0
                            && e.LibItem.Slot == slotId
                            && IsSameClass(hero.LibItem.HeroPirateClass, e.LibItem.HeroEquipType)
                            && e.LibItem.PLvl <= heroLvl)
                .Select(e => e.LibItem.Level).DefaultIfEmpty(0)
                .Max();

            // For example, an equipped level 2 item with an eligible level 3 item gives true.
            return max > 0 && (curItem == null || curItem.LibItem.Level < max);
        }

        /// <summary>
        /// Only the Warrior, Range and Support pairs match; any other enum value gives false.
        /// </summary>
        private static bool IsSameClass(HeroPirateClass pirateClass, HeroEquipType equipClass)
        {
            return (pirateClass == HeroPirateClass.Warrior && equipClass == HeroEquipType.Warrior)
                   || (pirateClass == HeroPirateClass.Range && equipClass == HeroEquipType.Range)
                   || (pirateClass == HeroPirateClass.Support && equipClass == HeroEquipType.Support);
        }

        /// <summary>
        /// Ownership is not checked here; First throws when no item one level below shares the slot
        /// and equip type.
        /// </summary>
        public static SHeroItem GetPrevLevelItem(SHeroItem item)
        {
            var lvl = item.LibItem.Level;
            return GameState.ListAll<SHeroItem>().First(i => i.LibItem.Level == lvl - 1
                                                              && i.LibItem.Slot == item.LibItem.Slot
                                                              && i.LibItem.HeroEquipType == item.LibItem.HeroEquipType);
        }

        public static List<int> LeveledRewardsForSlot(SStageSlot slot)
        {
            var teamLvl = Pm.Level.NumValue.Get();
            
            // PossibleRewards bands run from Levels[0] to the last entry, while RandomRewards
            // bands run from Levels[0] to Levels[1]. Team level 5 fits a band [3, 7]. First throws
            // when no band covers the level.
            return slot.LibItem.PossibleRewards.First(r => r.Levels[0] <= teamLvl && r.Levels[^1] >= teamLvl).Rewards
                .Concat(slot.LibItem.RandomRewards.Where(r => r.Levels[0] <= teamLvl && r.Levels[1] >= teamLvl).Select(r => r.TypeId)).ToList();
        }

        /// <summary>
        /// Sums Max over the matching rewards of the mission looked up by the slot's NumValue, then
        /// adds 1 for a bonus-list hit and 1 for a random-reward hit, so 3 + 1 + 0 gives 4.
        /// </summary>
        public static int SlotRewardAmount(SStageSlot slot, int typeId, int teamLvl)
        {
            var fromMission = GameState.OfTypeId<SMission>(slot.NumValue.Get()).LibItem.Rewards
                .Where(r => r.TypeId == typeId)
                .Select(r => r.Max)
                .Sum();
            var bonusReward = slot.LibItem.PossibleRewards.First(r => r.Levels[0] <= teamLvl && r.Levels[^1] >= teamLvl).Rewards.Contains(typeId) ? 1 : 0;
            var randomReward = slot.LibItem.RandomRewards.Any(r => r.TypeId == typeId && r.Levels[0] <= teamLvl && r.Levels[1] >= teamLvl) ? 1 : 0;

            return fromMission + bonusReward + randomReward;
        }

        public static L SlotTitle(int slotId)
        {
            // A slotId outside 0 to 5 throws IndexOutOfRangeException.
            return SlotTitles[slotId];
        }
    }
}
