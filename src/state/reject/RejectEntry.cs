/*
 * Represents one requirement check against an item: whether it failed, the needed value, and a
 * priority used to choose which failure to surface. Constructors build a ReqValue from a
 * requirement amount or a plain number and test it against the item's current value or a given
 * actual value. GetMainReject scans a list and picks the rejected entry with the highest priority.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using library.requirements.sub;
using UnityEngine;
using utils.lang;
using ui.x.prop;
using state.items;

namespace state.reject
{
	public class RejectEntry
	{
		public readonly bool Rejected;
		public readonly ReqValue Needed;
		public readonly Item Item;

		public readonly int Priority;

		public RejectEntry(Item item, ReqAmount required)
		{
			Item = item;

			Needed = ReqValue.Of(required);
			// The item's value is read once here; later changes to the item do not update
			// Rejected.
			Rejected = Needed.IsRejected(item.NumValue.Get());

			Priority = GetPriority(item);
		}

		public RejectEntry(Item item, int required)
		{
			Item = item;

			Needed = ReqValue.Of(required);
			Rejected = Needed.IsRejected(item.NumValue.Get());

			Priority = GetPriority(item);
		}

		public RejectEntry(Item item, int actual, int required)
		{
			Item = item;

			Needed = ReqValue.Of(required);
			Rejected = Needed.IsRejected(actual);

			Priority = GetPriority(item);
		}

		/// <summary>
		/// Leaves Item and Needed null and Priority zero, so this entry carries only the flag.
		/// </summary>
		public RejectEntry(bool rejected)
		{
			Rejected = rejected;
		}

		private int GetPriority(Item item)
		{
			// Resources are ranked by stat id and then by tag; a resource tagged both common and
			// rare gets 3.
			if (item is SResource)
			{
				if (item.TypeId == (int) source.Stat.UiAction)
					return 1;

				if (item.TypeId == (int)source.Stat.UserLevel)
					return 12;

				var tags = ((SResource) item).LibItem.Tags;

				if (tags.Contains("common"))
					return 3;

				if (tags.Contains("rare"))
					return 4;

				return 2;
			}

			if (item is SMission)
				return 4;

			if (item is SStage)
				return 5;

			if (item is SQuest)
				return 6;

			if (item is SAchievement)
				return 7;

			if (item is SSkill)
				return 8;

			if (item is SCollection)
				return 9;

			if (item is SLevel)
				return 10;

			if (item is STier)
				return 11;

			if (item is SRefillable)
				return 13;

			if (item is SHeroItem)
				return 14;

			// Any other item type makes each constructor that takes an item throw.
			throw new InvalidOperationException("Cannot calculate priority for item " + item);
		}

		[CanBeNull]
		public static RejectEntry GetMainReject(List<RejectEntry> rejectEntries)
		{
			RejectEntry mainReject = null;
			int priority = -1;

			if (rejectEntries != null)
			{
				foreach (var rejectEntry in rejectEntries)
				{
					// The strict comparison keeps the first of equal priorities, and a priority of
					// zero still wins over the starting -1. A null list, an empty list or no
					// rejected entries gives null.
					if (rejectEntry.Rejected && rejectEntry.Priority > priority)
					{
						mainReject = rejectEntry;
						priority = rejectEntry.Priority;
					}
				}
			}

			return mainReject;
		}
	}
}
