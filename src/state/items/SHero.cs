/*
 * Holds a hero's runtime state: level, tier, skills, six equipment slots, team membership, upgrade
 * markers and derived stat bonuses. InitLibItem must run before InitMarker and ToggleInTeam, since
 * it fills Skills, IsInTeam and the level and tier info they read. UpdateFromJson refreshes level,
 * tier and slots from server data, recomputes BaseBonuses from level and attributes, then calls
 * UpdateExtraBonuses, which adds equipment and skill bonuses and derives Migth.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using library.item;
using library.item.libraryItem;
using library.item.libraryItem.hero;
using library.item.libraryItem.heroLevels;
using library.item.libraryItem.heroTiers;
using library.requirements;
using state.checker;
using state.equip;
using state.utils;
using system.localization;
using ui.x.prop;
using utils.lang;
using utils.SimpleJSON;
using static ui.x.prop.Ext;
using static ui.x.prop.AFunc<bool>;
using static system.storage.LocalStorage;
using static system.storage.TeamManager;
using static state.GameState;

namespace state.items
{
	public class SHero : SBaseItem<LibraryItemHero>
	{
		public readonly SSkill[] Skills = new SSkill[4];
		public L ClassName;
		public string ClassAssetKey;
		public bool IsFake;
		public Prop<bool> IsInTeam;
		public SLevel Level;
		public STier Tier;
		public AVar<bool> ArenaTeamMark = new AVar<bool>(false);
		public Prop<bool> GlobalMarker;
		public Prop<bool> EquipmentMarker;
		public HeroSlotState[] Slots = new HeroSlotState[6];
		public readonly Dictionary<int, AVar<double>> BaseBonuses = new Dictionary<int, AVar<double>>();
		public readonly Dictionary<int, AVar<double>> ExtraBonuses = new Dictionary<int, AVar<double>>();
		public readonly AVar<int> Migth = new AVar<int>(0);

		public SHero(LibraryItemHero libItem) : base(libItem)
		{
			Level = new SLevel(libItem);
			// A hero with no tiers is marked fake, so Tier stays null and every tier step below is
			// skipped.
			IsFake = libItem.Tiers.Count == 0;
			if (!IsFake)
			{
				Tier = new STier(libItem);
			}

			for (var i = 0; i < 6; i++)
			{
				Slots[i] = new HeroSlotState(this, i);
			}

			// Both bonus maps get one entry per id in PermanentId.Bonuses; reading or setting any
			// other id through the indexer throws KeyNotFoundException.
			foreach (var propId in PermanentId.Bonuses)
			{
				BaseBonuses[propId] = new AVar<double>(0);
				ExtraBonuses[propId] = new AVar<double>(0);
			}
		}

		public void ToggleInTeam()
		{
			SetInTeamValue(TypeId, !IsInTeam.Get());
		}


		public override void InitLibItem()
		{
			Level.InitLibItem();
			if (!IsFake)
			{
				Tier.InitLibItem();
			}

			foreach (HeroTier h in LibItem.Tiers)
			{
				// Tier level 1 fills Skills[0]; tier levels must lie in 1..4 to fit the
				// four-element array, and entries with no matching tier stay null.
				Skills[h.TierLevel - 1] = OfTypeId<SSkill>(h.SkillId);
			}

			IsInTeam = Ext.Map(Team, t => t.Contains(TypeId));

			switch (LibItem.HeroPirateClass)
			{
				case HeroPirateClass.Warrior:
					ClassName = L.Wnd.Equip.Class.Warrior;
					ClassAssetKey = "ui.equipment.class.warrior";
					break;
				case HeroPirateClass.Range:
					ClassName = L.Wnd.Equip.Class.Range;
					ClassAssetKey = "ui.equipment.class.shooter";
					break;
				case HeroPirateClass.Support:
					ClassName = L.Wnd.Equip.Class.Support;
					ClassAssetKey = "ui.equipment.class.support";
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		public void InitMarker()
		{
			// True when any non-null skill is neither at max level nor has its next level
			// rejected.
			var hasUpgradeableSkill = Ext.Map(AList<bool>.Of(Skills.Where(s => s != null).Select<SSkill, Prop<bool>>(s =>
				Of(s.IsMaxLevel, s.IsNextLevelRejected, (max, rej) => !max && !rej)
			).ToList()), v => v.Contains(true));

			var hasLvlUp = Of(Level.LevelInfo.IsMaxLevel, Level.LevelInfo.IsNextLevelRejected, Level.EnoughExp,
				(max, rej, enough) => !max && !rej && enough);

			Prop<bool> hasTierUp;
			if (IsFake)
			{
				hasTierUp = new AVar<bool>(false);
			}
			else
			{
				hasTierUp = Of(Tier.TierInfo.IsMaxLevel, Tier.TierInfo.IsNextLevelRejected, (max, rej) => !max && !rej);
			}

			// Only the first four slots feed the equipment marker.
			EquipmentMarker = Of(Slots[0].Marker, Slots[1].Marker, Slots[2].Marker, Slots[3].Marker,
				(a, b, c, d) => a || b || c || d);

			// A hero at level 0 never shows the marker; at level 3 with one upgradeable skill it
			// shows.
			GlobalMarker = Of(Level.NumValue, hasUpgradeableSkill, hasLvlUp, hasTierUp, EquipmentMarker,
				(lvl, s, l, t, e) => lvl > 0 && (s || l || t || e));
		}

		private double Bonus(int id)
		{
			return BaseBonuses[id].Get() + ExtraBonuses[id].Get();
		}

		/// <summary>
		/// Adds 0.5 and then truncates: 2.5 gives 3, 2.4 gives 2.
		/// </summary>
		private static int JsRound(double input)
		{
			return (int) (input + 0.5);
		}

		/// <summary>
		/// Rounds to three decimals: 0.2104 becomes 210.9, which truncates to 210 and gives 0.21.
		/// </summary>
		private static double ToFixed3(double input)
		{
			return 0.001 * (int) (input * 1000 + 0.5);
		}

		public override void UpdateFromJson(JSONNode node)
		{
			// Level and tier are compared before and after the update, so a stat event is sent
			// only when the number changes.
			var lastLvl = Level.NumValue.Get();
			Level.UpdateFromJson(node);
			if (Level.NumValue.Get() != lastLvl)
			{
				global::system.stat.StatEvents.Complete.HeroLevel(TypeId, Level.NumValue.Get());
			}

			if (!IsFake)
			{
				var lastTier = Tier.NumValue.Get();
				Tier.UpdateFromJson(node);
				if (Tier.NumValue.Get() != lastTier)
				{
					global::system.stat.StatEvents.Complete.HeroTier(TypeId, Tier.NumValue.Get());
				}
			}

			// Only slots 0 to 3 are updated from the server array; slots 4 and 5 are left as they
			// are.
			var s = node["slots"].AsArray;
			for (var i = 0; i < 4; i++)
			{
				var itemId = s[i].AsInt;
				Slots[i].Update(itemId, TypeId);
			}

			var lvl = Level.NumValue.Get();
			float str = LibItem.Attributes.Str + LibItem.Attributes.StrStep * lvl;
			float sta = LibItem.Attributes.Sta + LibItem.Attributes.StaStep * lvl;
			float agl = LibItem.Attributes.Agl + LibItem.Attributes.AglStep * lvl;
			BaseBonuses[40].Set(str);
			BaseBonuses[38].Set(sta);
			BaseBonuses[39].Set(agl);
			// Example: lvl 10 and sta 5 give 50 + 100 + 27 = 177.
			BaseBonuses[44].Set(JsRound(50 + (sta - 1) * 25 + (lvl - 1) * 3));
			BaseBonuses[45].Set(
				Math.Max(
					1,
					JsRound(lvl + agl + str * 3 - 40)
				)
			);
			BaseBonuses[46].Set((int) (agl * lvl * (agl * 1.2 / (agl + 400 + 85 * lvl))));
			BaseBonuses[47].Set(ToFixed3((1 + agl / 1.5) / 100));
			BaseBonuses[41].Set(2);
			BaseBonuses[48].Set(ToFixed3((1 + agl / 1.5) / 100));
			BaseBonuses[49].Set(ToFixed3((1 + agl / 2.25) / 100));
			BaseBonuses[50].Set(ToFixed3((1 + agl / 2.25) / 100));
			BaseBonuses[51].Set(JsRound(agl * lvl * (agl * 1.5 / (agl + 400 + 85 * lvl))));

			// The extra bonuses and Migth read the base values just set, so this call must come
			// last.
			UpdateExtraBonuses();
		}

		public void UpdateExtraBonuses()
		{
			// Reset first; without it each call would add equipment and skill bonuses on top of
			// the previous totals.
			foreach (var x in ExtraBonuses.Values)
			{
				x.Set(0);
			}

			foreach (var slot in Slots)
			{
				if (slot.Item.Get() == null) continue;
				var libSlot = slot.Item.Get();

				var bonuses = libSlot.LibItem.BonusList;
				foreach (var set in bonuses)
				{
					ExtraBonuses[set.Id].Set(ExtraBonuses[set.Id].Get() + set.Value);
				}
			}


			foreach (var s in Skills)
			{
				if (s == null) continue;
				var b = s.GetCurrentBonus();

				// A skill whose current bonus has no type adds nothing.
				if (b.First == null) continue;

				ExtraBonuses[b.First.TypeId].Set(ExtraBonuses[b.First.TypeId].Get() + b.Second);
			}

			// An empty skill slot 0 contributes nothing to the rating.
			var migth = 1 +
			            0.35 * (Skills[0] == null ? 0 : Skills[0].NumValue.Get()) +
			            0.16 * Bonus(44) +
			            0.10 * Bonus(46) +
			            0.50 * Bonus(45) +
			            50.0 * Bonus(47) +
			            50.0 * Bonus(48) +
			            60.0 * Bonus(49) +
			            60.0 * Bonus(50) +
			            0.1 * Bonus(51);

			// Adding 0.99999 before truncation rounds up: 12.3 gives 13, while 12.0 stays 12.
			Migth.Set((int) (migth + 0.99999));
		}
	}
}
