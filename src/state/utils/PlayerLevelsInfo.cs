/*
 * Reads the player's level from game state and looks up rows in LevelLibData, which must be
 * assigned before any query. SetAndCheckPlayerLevel remembers the last level it saw in order to
 * report changes, and the XP queries return -1 when no row exists. GetBonusesForLevel turns one
 * level row plus three bonus start values into a list of stat id and value pairs.
 */
using System.Collections.Generic;
using System.Linq;
using state.items;
using system;
using system.ws;
using library.root.rootLevel;
using library;
using library.requirements.sub.reqAmount;
using library.root;
using ui;
using ui.managers;
using ui.scene;
using UnityEngine;
using utils.lang;

namespace state.utils
{
	public static class PlayerLevelsInfo
	{
		public static List<UserLevel> LevelLibData;

		static int _lastLevel = 0;

		/// <summary>
		/// The first call reports a change for any level other than zero, because the stored level
		/// starts at zero; each call then overwrites it.
		/// </summary>
		public static bool SetAndCheckPlayerLevel()
		{
			int gameStatLevel = state.GameState.OfTypeId((int)source.Stat.UserLevel).NumValue.Get();
			var isLevelUp = (gameStatLevel != _lastLevel);

			_lastLevel = gameStatLevel;
			return isLevelUp;
		}

		public static int NextLevelXp()
		{
			var level = state.GameState.OfTypeId((int) source.Stat.UserLevel).NumValue.Get();
			// At the top level there is no next row, which gives -1.
			var levelData = LevelLibData.FirstOrDefault(d => d.Level == level + 1);

			return levelData == null ? -1 : levelData.Experience;
		}

		public static int CurLevelXp()
		{
			var level = state.GameState.OfTypeId((int) source.Stat.UserLevel).NumValue.Get();
			var levelData = LevelLibData.FirstOrDefault(d => d.Level == level);
			return levelData == null ? -1 : levelData.Experience;
		}

		public static List<Pair<int,double>> GetBonusesForLevel(int lvl)
		{
			// First throws when the table has no row for lvl.
			UserLevel levelData = PlayerLevelsInfo.LevelLibData.First(d => d.Level == lvl);

			double dmgFromDex = GameState.OfTypeId<SBonus>((int) source.Stat.BonusBonusDmgFromDex).LibItem.StartValue;
			double dmgPerDex = GameState.OfTypeId<SBonus>((int) source.Stat.BonusDmgFromDex).LibItem.StartValue;
			double dmgPerLevel = GameState.OfTypeId<SBonus>((int) source.Stat.BonusDmgFromLevel).LibItem.StartValue;

			int stam = levelData.Stamina;
			int dex = levelData.Agility;
			int str = levelData.Strength;

			// Rounded values add 0.5 and then truncate: stamina 20 at level 3 gives 50 + 0 + 4 * 2
			// = 58 hit points. Chances are fractions, e.g. agility 28 gives (2 + 2) * 0.01 = 0.04
			// for critical and pierce.
			return new List<Pair<int, double>>
			{
				new Pair<int, double>((int) source.Stat.UserBonusStamina, stam),
				new Pair<int, double>((int) source.Stat.UserBonusAgility, dex),
				new Pair<int, double>((int) source.Stat.UserBonusStrength, str),
				new Pair<int, double>((int) source.Stat.BonusBonusDmgFromDex, dmgFromDex),
				new Pair<int, double>((int) source.Stat.BonusDmgFromDex, dmgPerDex),
				new Pair<int, double>((int) source.Stat.BonusDmgFromLevel, dmgPerLevel),
				new Pair<int, double>((int) source.Stat.BonusHitPoints, (int) (50 + (stam - 20) * 3 + (lvl - 1) * (lvl - 1) * 2 + 0.5)),
				new Pair<int, double>((int) source.Stat.Dmg, (int) ((lvl + dex + str * 3 - 40) * dmgFromDex + 0.5)),
				new Pair<int, double>((int) source.Stat.BonusDmgFromDex2, (int) (dex * lvl * (dex * 1.2 / (dex + 400 + 85 * lvl)) + 0.5)),
				new Pair<int, double>((int) source.Stat.ChanceCritical, (2 + ((double) dex / 14)) * 0.01),
				new Pair<int, double>((int) source.Stat.ChancePierce, (2 + ((double) dex / 14)) * 0.01),
				new Pair<int, double>((int) source.Stat.ChanceDodge, (2 + ((double) dex / 21)) * 0.01),
				new Pair<int, double>((int) source.Stat.ChanceMiss, (2 + ((double) dex / 21)) * 0.01),
				new Pair<int, double>((int) source.Stat.Parry, (int) (dex * lvl * (dex * 1.5 / (dex + 400 + 85 * lvl)) + 0.5)),
			};
		}
	}
}
