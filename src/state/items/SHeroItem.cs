/*
 * Holds runtime state for a piece of hero equipment: owned amount, the heroes wearing it, class
 * data and asset keys. InitLibItem sets the class id and records the highest level seen per class
 * and slot in a static map shared by all instances. HasNextLevel compares against that map, so its
 * answer is complete only after every equipment item has been initialised. EquipHero and
 * UnequipHero maintain UsedForHeroes, and UpdateFromJson sets the amount and flags equipment as
 * changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using library.item.libraryItem;
using library.item.libraryItem.heroItem;
using state.assetkey;
using state.reject;
using state.wheretoget;
using system.localization;
using ui.x.prop;
using utils.SimpleJSON;
using static system.localization.L;
using static state.GameState;

namespace state.items
{
	public class SHeroItem : SBaseItem<LibraryItemHeroItem>
	{
		/// <summary>
		/// Keyed by class id * 6 + slot: a Range item (class 1) in slot 2 uses key 8.
		/// </summary>
		private static Dictionary<int, int> _maxLevels = new Dictionary<int, int>();

		public readonly List<int> UsedForHeroes = new List<int>();
		private readonly string[] _slotNames = new[] {"weapon", "chest", "head", "feet"};
		private readonly string[] _backColors = new[] {"gray", "green", "blue", "purple", "yellow"};

		private int _classId;
		public L ClassName;
		public string ClassAssetKey;

		public SHeroItem(LibraryItemHeroItem libItem) : base(libItem)
		{
		}

		public override string AssetKey(AssetSize size)
		{
			var type = LibItem.HeroEquipType;
			var slot = LibItem.Slot;
			// Any type other than Range or Warrior maps to the support key.
			var itemType = type == HeroEquipType.Range ? "range"
				: type == HeroEquipType.Warrior ? "warrior" : "support";

			return "ui.equipment.item." + itemType + "." + _slotNames[slot]
			       + (size == AssetSize.Small ? ".small" : ".normal");
		}

		public string BackAssetKey(AssetSize size)
		{
			var lvl = LibItem.Level;
			// The colour steps up every five levels: levels 1-5 are gray, 6-10 green, up to 21-25
			// yellow; level 7 gives (7-1)/5 = 1, which is green.
			var back = _backColors[(lvl - 1) / 5];

			return "ui.equipment.frame." + back
			       + (size == AssetSize.Small ? ".small" : ".normal");
		}

		public string StarsAssetKey(AssetSize size)
		{
			var lvl = LibItem.Level;
			// Stars repeat 1 to 5 within each colour band: level 7 gives 6 % 5 + 1 = 2.
			var star = (lvl - 1) % 5 + 1;

			return "ui.equipment.level.x" + star
			       + (size == AssetSize.Small ? ".small" : ".normal");
		}

		public override L Name()
		{
			// _classId stays 0 until InitLibItem runs, so names fall back to warrior before that.
			switch (_classId)
			{
				case 0:
					return L.Item.Equip.Warrior.Name(LibItem.Slot, LibItem.VariantId);
				case 1:
					return L.Item.Equip.Range.Name(LibItem.Slot, LibItem.VariantId);
				default:
					return L.Item.Equip.Support.Name(LibItem.Slot, LibItem.VariantId);
			}
		}

		public override L Description() {

			switch (_classId)
			{
				case 0:
					return L.Item.Equip.Warrior.Description(LibItem.VariantId);
				case 1:
					return L.Item.Equip.Range.Description(LibItem.VariantId);
				default:
					return L.Item.Equip.Support.Description(LibItem.VariantId);
			}

		}


		public int TotalAmount
		{
			// Adds one per hero in UsedForHeroes to the amount.
			get { return NumValue.Get() + UsedForHeroes.Count; }
		}

		public bool HasNextLevel
		{
			get { return LibItem.Level < _maxLevels[_classId * 6 + LibItem.Slot]; }
		}

		public override void InitLibItem()
		{
			switch (LibItem.HeroEquipType)
			{
				case HeroEquipType.Warrior:
					ClassName = Wnd.Equip.Class.Warrior;
					ClassAssetKey = "ui.equipment.class.warrior";
					_classId = 0;
					break;
				case HeroEquipType.Range:
					ClassName = Wnd.Equip.Class.Range;
					ClassAssetKey = "ui.equipment.class.shooter";
					_classId = 1;
					break;
				case HeroEquipType.Support:
					ClassName = Wnd.Equip.Class.Support;
					ClassAssetKey = "ui.equipment.class.support";
					_classId = 2;
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}

			var lvl = LibItem.Level;
			var key = _classId * 6 + LibItem.Slot;
			if (_maxLevels.ContainsKey(key))
			{
				if (_maxLevels[key] < lvl)
				{
					_maxLevels[key] = lvl;
				}
			}
			else
			{
				_maxLevels[key] = lvl;
			}
		}

		public void EquipHero(int heroId)
		{
			// A hero may appear at most once; the assert rejects equipping the same hero twice.
			global::system.Assert.True(!UsedForHeroes.Contains(heroId), "!_usedForHeroes.Contains(" + heroId + "/" + TypeId + ")");
			UsedForHeroes.Add(heroId);
		}

		public void UnequipHero(int heroId)
		{
			global::system.Assert.True(UsedForHeroes.Contains(heroId), "_usedForHeroes.Contains(" + heroId + "/" + TypeId + ")");
			UsedForHeroes.Remove(heroId);
		}

		public override void UpdateFromJson(JSONNode node)
		{
			NumValue.Set(node["amount"].AsInt);
			equip.EquipUtils.EquipmentChanged.Set(true);
		}

		public override List<ItemLocation> WhereToGet(RejectEntry requirement)
		{
			var missions = MissionFinder.WhereToFind(TypeId);
			var canBeCraft = Forge.IsCraftable(this);
			var items = new List<ItemLocation>();
			
			// When forging is possible, the third mission is dropped: four missions give the forge
			// plus missions 0, 1 and 3.
			if (canBeCraft && missions.Count > 2)
			{
				missions.RemoveAt(2);
			}
			
			if (canBeCraft) items.Add(new ForgeLocation(this));

			items.AddRange(missions.Select(m => (ItemLocation) new MissionLocation(m)));
			
			return items;
		}
	}
}
