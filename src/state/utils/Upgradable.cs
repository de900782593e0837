/*
 * Turns a list of per-level library entries into reactive upgrade info driven by the current level
 * property. The constructor indexes the entries by level into arrays sized to the highest level.
 * For each level it builds a cost check list and a combined requirement-and-cost reject list. It
 * then maps the current level onto that level's entry and onto the next level's entry, costs and
 * rejects. CanUpgrade is true only below max level with no rejected next-level entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using library.requirements;
using library.root;
using state.checker;
using state.reject;
using ui.x.prop;
using utils.lang;

namespace state.utils
{
	public class Upgradable<T>
	{
		public readonly Prop<T> LibItem;
		public readonly Prop<T> NextLevelInfo;
		public readonly Prop<bool> IsMaxLevel;

		public readonly Prop<List<RejectEntry>> NextLevelCost;
		public readonly Prop<List<RejectEntry>> NextLevelRejects;

		public readonly Prop<bool> IsNextLevelRejected;

		public readonly Prop<bool> CanUpgrade;

		public readonly Prop<RejectEntry> NextLevelMainReject;

		public readonly int MaxLevel;

		public Upgradable(
			List<T> input,
			Func<T, int> lvlGetter,
			Prop<int> curLevel,
			Func<T, Requirements> reqGetter,
			Func<T, List<CostItem>> costGetter
		) {
			// With an empty list MaxLevel is zero and each array has one slot.
			MaxLevel = input.Count > 0 ? input.Max(lvlGetter) : 0;

			var levels = new T[MaxLevel + 1];
			var costs = new Prop<List<RejectEntry>>[MaxLevel + 1];
			var rejectEntries = new Prop<List<RejectEntry>>[MaxLevel + 1];

			foreach (var level in input)
			{
				var lvl = lvlGetter(level);

				// Levels without an entry leave empty slots, and a negative level throws.
				levels[lvl] = level;

				// A null cost getter gives an empty cost list.
				AList<RejectEntry> costProp = costGetter == null
					? AList<RejectEntry>.Of(new List<Prop<RejectEntry>> {})
					: AList<RejectEntry>.Of(CostChecker.AsProp(costGetter(level)));

				costs[lvl] = costProp;

				AList<RejectEntry> reqProp = AList<RejectEntry>.Of(ReqChecker.CreatePropChecker(reqGetter(level)));

				rejectEntries[lvl] = AFunc<List<RejectEntry>>.Of(
					reqProp,
					costProp,
					(r, c) => LangExtensions.Concat(r, c)
				);
			}

			LibItem = curLevel.Map((lvl) => levels[lvl]);
			// At max level, default(T) stands in for the next level.
			NextLevelInfo = curLevel.Map((lvl) => lvl == MaxLevel ? default(T) : levels[lvl + 1]);
			IsMaxLevel = curLevel.Map((lvl) => lvl >= MaxLevel);

			Prop<List<RejectEntry>> empty = new AVar<List<RejectEntry>>(new List<RejectEntry>());

			NextLevelCost = curLevel.MapAuto((lvl) => lvl < MaxLevel ? costs[lvl + 1] : empty);
			// At max level the rejects are null instead of empty; IsNextLevelRejected treats null
			// as not rejected, and GetMainReject maps it to null.
			NextLevelRejects = curLevel.MapAuto((lvl) => lvl < MaxLevel ? rejectEntries[lvl + 1] : null);

			IsNextLevelRejected = NextLevelRejects.Map(el => el != null && el.Exists(e => e.Rejected));
			NextLevelMainReject = NextLevelRejects.Map(RejectEntry.GetMainReject);

			CanUpgrade = AFunc<bool>.Of(IsNextLevelRejected, IsMaxLevel, (rej, max) => !rej && !max);
		}
	}
}
