/*
 * Keeps a static lookup of hero skill level data by level, filled by Init, along with the highest
 * level seen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using library.heroSkillLevel;
using utils.lang;
using state.items;

namespace state.skill
{
	public static class SkillLevelManager
	{
		static readonly Dictionary<int, HeroSkillLevel> LevelData = new Dictionary<int, HeroSkillLevel>();
		public  static int MaxLevel;

		public static HeroSkillLevel GetForLevel(int level)
		{
			try
			{
				return LevelData[level];
			}
			catch (Exception)
			{
				// Any failure, such as a missing level, becomes an exception naming that level.
				throw new Exception("Not found " + level);
			}
		}

		/// <summary>
		/// A later entry with the same level overwrites the earlier one; MaxLevel only grows across
		/// repeated calls.
		/// </summary>
		public static void Init(List<HeroSkillLevel> levels)
		{
			foreach (var level in levels)
			{
				LevelData[level.Level] = level;

				MaxLevel = Math.Max(MaxLevel, level.Level);
			}
		}

		public static int MaxLevelForHeroLevel(int heroLevel)
		{
			// Throws when no level's hero-level requirement is met, since Max fails on an empty
			// sequence.
			return LevelData.Values.Where((v) => v.RequirementHeroLevel <= heroLevel).Select((v) => v.Level).Max();
		}
	}
}
