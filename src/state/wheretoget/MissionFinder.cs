/*
 * Picks up to three repeatable missions or stage slots that can yield a given resource type.
 * FindForRes collects candidates along with their expected reward and readiness. WhereToFind drops
 * entries with zero reward and orders the rest by how soon the player can use them.
 */
using System.Collections.Generic;
using System.Linq;
using library.rangedReward;
using library.item.libraryItem;
using state.equip;
using state.items;
using state.utils;

namespace state.wheretoget
{
	public static class MissionFinder
	{
		private class MissionEntry
		{
			public Item Item;
			public bool Unlocked;
			public bool IsSlot;
			public int RewardAmount;
			public int SecondsToRefill;

			public MissionEntry(Item item, bool unlocked, bool isSlot, int rewardAmount, int secondsToRefill)
			{
				Item = item;
				Unlocked = unlocked;
				IsSlot = isSlot;
				RewardAmount = rewardAmount;
				SecondsToRefill = secondsToRefill;
			}

			public override string ToString()
			{
				return (IsSlot ? "slot" : "mission") + ", locked: " + !Unlocked + ", amount: " + RewardAmount +
				       ", typeId: " + Item.TypeId + ", seconds: " + SecondsToRefill;
			}
		}

		public static List<Item> WhereToFind(int typeId)
		{
			var allMissions = FindForRes(typeId).Where(m => m.RewardAmount > 0).ToList();
			// Order: unlocked missions by amount, highest first; then ready slots (refill at most
			// 0) by amount; then refilling slots by shortest wait; then locked missions in source
			// order. Example: a refilling slot (30s), a ready slot (10) and an unlocked mission
			// (5) give mission, ready slot, refilling slot.
			var missions = (
					allMissions.Where(m => !m.IsSlot && m.Unlocked).OrderByDescending(m => m.RewardAmount)
						.Concat(allMissions.Where(m => m.IsSlot && m.SecondsToRefill <= 0).OrderByDescending(m => m.RewardAmount)))
				.Concat(allMissions.Where(m => m.IsSlot && m.SecondsToRefill > 0).OrderBy(m => m.SecondsToRefill))
				.Concat(allMissions.Where(m => !m.IsSlot && !m.Unlocked)).ToList();

			return missions.Take(3).Select(m => m.Item).ToList();
		}

		private static int GetResAmount(LibraryItemMission mission, int typeId)
		{
			// Sums the Max of every matching reward range, so the amount is an upper bound.
			return mission.Rewards.Where(r => r.TypeId == typeId).Select(r => r.Max).Sum();
		}

		private static IEnumerable<MissionEntry> FindForRes(int typeId)
		{
			var teamLvl = Pm.Level.NumValue.Get();
			// Only missions with Repeatable 1 and a NumValue other than 1 qualify, along with
			// slots whose NumValue is positive. Slots always count as unlocked, and their reward
			// depends on team level.
			return GameState.ListAll<SMission>()
				.Where(m => m.LibItem.Repeatable == 1 && m.NumValue.Get() != 1)
				.Select(m => new MissionEntry(m, m.IsAvailable() && m.IsStageAvailable(), false, GetResAmount(m.LibItem, typeId), 0))
				.Concat(GameState.ListAll<SStageSlot>().Where(s => s.NumValue.Get() > 0).Select(s =>
					new MissionEntry(s, true, true, EquipUtils.SlotRewardAmount(s, typeId, teamLvl), s.SecondsToRefill.Get())));
		}
	}
}
