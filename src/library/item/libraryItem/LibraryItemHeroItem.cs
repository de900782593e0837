/*
 * Reads an equippable hero item: integer level, pLvl, variant id, weight and slot, an equip type
 * parsed from "equipType", and an optional list of id and value bonuses.
 */
using library.item.libraryItem.heroItem;
using library.item.libraryItem.heroItemBonusList;
using utils.SimpleJSON;
using System;
using System.Collections.Generic;

namespace library.item.libraryItem {
public class LibraryItemHeroItem : LibraryItem {
	public readonly int Level;
	public readonly int PLvl;
	public readonly int VariantId;
	public readonly int Weight;
	public readonly int Slot;
	public readonly HeroEquipType HeroEquipType;
	public readonly List<HeroItemBonusList> BonusList;

	public LibraryItemHeroItem(JSONNode config) : base(config) {
		Level = config["level"].AsInt;
		PLvl = config["pLvl"].AsInt;
		VariantId = config["variantId"].AsInt;
		Weight = config["weight"].AsInt;
		Slot = config["slot"].AsInt;
		// Case-insensitive enum parse; an unknown equipType name throws and aborts the whole item.
		HeroEquipType = (HeroEquipType) Enum.Parse(typeof(HeroEquipType), config["equipType"], true);
		BonusList = new List<HeroItemBonusList>();
		// The bonus list is optional: if the lookup compares equal to null, BonusList stays empty
		// rather than null.
		if (config["bonusList"] != null) {
			JSONArray bonusListJSON = config["bonusList"].AsArray;
			foreach (JSONNode configJSON in bonusListJSON) {
				HeroItemBonusList bonusListItem = new HeroItemBonusList(configJSON);
				if (bonusListItem != null) {
					BonusList.Add(bonusListItem);
				}
			}
		}
	}

	public override LibraryItemType GetLibraryItemType() {
		return LibraryItemType.HeroItem;
	}
}
}
