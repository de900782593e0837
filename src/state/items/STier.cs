/*
 * Models a hero's tier, shown as mastery, as an item whose NumValue is the current tier.
 * InitLibItem wires an Upgradable over the hero's tier table and picks the resource that pays for
 * upgrades; cost, display and where-to-get queries route through those.
 */
using System.Linq;
using library.item.libraryItem;
using library.item.libraryItem.heroTiers;
using library.requirements;
using library.root;
using state.reject;
using state.utils;
using system.localization;
using ui.x.prop;
using utils.SimpleJSON;

namespace state.items
{
	public class STier : SBaseItem<LibraryItemHero>
	{
		public Prop<int> NextTierCost;
		public Upgradable<HeroTier> TierInfo;
		public Item TierResource;

		public STier(LibraryItemHero libItem) : base(libItem)
		{
		}

		public override void InitLibItem()
		{
			TierInfo = new Upgradable<HeroTier>(
				LibItem.Tiers,
				tier => tier.TierLevel,
				NumValue,
				tier => tier.Requirements,
				tier => tier.UpgradeCost
			);

			// Takes the type id of the first upgrade cost found across all tiers in table order;
			// First throws if no tier has any cost.
			TierResource = GameState.OfTypeId(LibItem.Tiers.SelectMany(tier => tier.UpgradeCost).First().TypeId);

			// Reports 0 when there is no next-level cost, else only the first cost's amount.
			NextTierCost = TierInfo.NextLevelCost.Map(cost => cost.Count == 0 ? 0 : cost[0].Needed.GetSingleValue());
		}

		public override void UpdateFromJson(JSONNode node)
		{
			NumValue.Set(node["tier"].AsInt);
		}


		public override string AssetKey(state.assetkey.AssetSize size)
		{
			return "res.mastery." + size.Suffix;
		}

		public override system.localization.L Name()
		{
			return L.Item.Mastery.Name;
		}

		public override system.localization.L Description()
		{
			return L.Item.Mastery.Description;
		}

		public override Prop<L> FormatValue(Prop<int> source)
		{
			return source.Map(L.Hero.Tier.Letter);
		}

		public override System.Collections.Generic.List<wheretoget.ItemLocation> WhereToGet(RejectEntry requirement)
		{
			// Where-to-get for a tier requirement is answered by the upgrade resource item.
			return TierResource.WhereToGet(requirement);
		}
	}
}
