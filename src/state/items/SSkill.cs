/*
 * Tracks one hero skill's level and derives reactive flags for its next upgrade: whether the cap
 * is reached and which requirements block it. Levels in NumValue are local to the skill, and
 * LevelOffset shifts them onto the shared scale that SkillLevelManager uses. InitLibItem must run
 * before UpdateFromJson or any prop is read, since it sets Hero, LevelOffset and every derived
 * prop.
 */
using library.heroSkillLevel;
using library.item.libraryItem;
using library.item.libraryItem.heroSkillLevels;
using library.item.libraryItem.skillData;
using library.item.libraryItem.skillData.skillData;
using state.reject;
using state.skill;
using system.stat;
using ui.x.prop;
using utils.lang;
using utils.SimpleJSON;

namespace state.items
{
	public class SSkill : SBaseItem<LibraryItemHeroSkill>
	{
		public Prop<bool> IsMaxLevel = null;

		// Список параметров для получения след. уровня
		public Prop<System.Collections.Generic.List<RejectEntry>> NextLevelRejects = null;

		// Признак того, что одно из требований (не макс. уровень) не выполнено
		public Prop<bool> IsNextLevelRejected = null;

		// Приоритетное требование
		public Prop<RejectEntry> NextLevelMainReject = null;

		/// <summary>
		/// Shift from local to shared levels, (HeroTier - 1) * 5, so a tier 3 skill has offset 10
		/// and its local level 4 is shared level 14.
		/// </summary>
		public int LevelOffset = 0;
		public SHero Hero = null;

		private SBonus _passiveBonus = null;

		public SSkill(LibraryItemHeroSkill libItem) : base(libItem)
		{
			
		}

		public Pair<SBonus, double> GetCurrentBonus()
		{
			// Non-passive skills and level 0 give (null, 0); otherwise the level entry matching
			// the local level supplies the amount from its first param.
			if (_passiveBonus == null || NumValue.Get() == 0)
			{
				return new Pair<SBonus, double>(null, 0);
			}
			HeroSkillLevels currentLevel = LibItem.Levels.Find(l => l.Level == NumValue.Get());
			return new Pair<SBonus, double>(_passiveBonus, currentLevel.Params[0]);
		}

		public override void UpdateFromJson(JSONNode item)
		{
			int oldLevel = NumValue.Get();
			NumValue.Set(item["level"].AsInt);

			// The stat event fires only on a real level change, but the hero's extra bonuses are
			// recomputed on every update.
			if (oldLevel != NumValue.Get())
			{
				StatEvents.Complete.HeroSkill(TypeId, NumValue.Get());
			}
			
			Hero.UpdateExtraBonuses();
		}

		public override void InitLibItem()
		{
			if (LibItem.SkillData.GetSkillDataType() == SkillDataType.Passive)
			{
				_passiveBonus = GameState.OfTypeId<SBonus>((LibItem.SkillData as SkillDataPassive).BonusId);
			}

			LevelOffset = (LibItem.HeroTier - 1) * 5;
	
			Hero = GameState.OfTypeId<SHero>(LibItem.HeroId);
		
			IsMaxLevel = NumValue.Map(v => v + LevelOffset >= SkillLevelManager.MaxLevel);

			STier hTier = Hero.Tier;
			SLevel hLevel = Hero.Level;
			Item gold = GameState.OfTypeId(3);
			// Type ids 3 and 16 are the same values as PermanentId.IdGold and PermanentId.TeamXp.
			Item teamXp = GameState.OfTypeId(16);
	
			NextLevelRejects = AFunc<System.Collections.Generic.List<RejectEntry>>.Of(NumValue, hTier.NumValue, hLevel.NumValue, gold.NumValue, teamXp.NumValue,
				(aLvl, aTier, aHLvl, aGold, aTeamXp) => {
					// Example: offset 5 and local level 3 ask for the requirements of shared level
					// 9; past MaxLevel the list is null, which IsNextLevelRejected reads as not
					// rejected.
					int lvl = aLvl + LevelOffset + 1;
					if (lvl > SkillLevelManager.MaxLevel)
					{
						return null;
					}
					HeroSkillLevel level = SkillLevelManager.GetForLevel(lvl);
					return new System.Collections.Generic.List<RejectEntry>{
						new RejectEntry(hTier, aTier, LibItem.HeroTier),
						new RejectEntry(hLevel, aHLvl, level.RequirementHeroLevel),
						new RejectEntry(gold, aGold, level.GoldCost),
						new RejectEntry(teamXp, aTeamXp, level.ExpCost),
					};
				});

			IsNextLevelRejected = NextLevelRejects.Map(
				l => l != null && l.Exists(e => e.Rejected)
			);
		
			NextLevelMainReject = NextLevelRejects.Map(RejectEntry.GetMainReject);
		}

		public int MaxLevelForHeroLevel(int heroLevel)
		{
			// Converts the shared cap for a hero level back to local levels, e.g. a shared cap of
			// 12 with offset 5 gives 7.
			return SkillLevelManager.MaxLevelForHeroLevel(heroLevel) - LevelOffset;
		}
	}
}
