/*
 * Player inputs as compact string codes. There are shared static instances for moves, skills,
 * Complete and Auto, plus a new instance per call for buying a skill in battle. FromCode turns a
 * code back into an input by checking it against the fixed codes one by one and then trying the
 * buy format. A code that matches neither throws.
 */
using System;
using utils.lang;
using coregame.engine.skill;

namespace coregame.engine.input {
	public class PlayerInput {

		public static PlayerInput Left = new PlayerInput("L", SkillType.None);
		public static PlayerInput Right = new PlayerInput("R", SkillType.None);
		public static PlayerInput Up = new PlayerInput("U", SkillType.None);
		public static PlayerInput Down = new PlayerInput("B", SkillType.None);

		public static PlayerInput Kidd = new PlayerInput("KI", SkillType.Kidd);
		public static PlayerInput Health = new PlayerInput("HE", SkillType.Heal);
		public static PlayerInput Napalm = new PlayerInput("NA", SkillType.Napalm);
		public static PlayerInput Barrel = new PlayerInput("BA", SkillType.Barrel);
		public static PlayerInput Armor = new PlayerInput("AR", SkillType.Armor);
		public static PlayerInput Ram = new PlayerInput("RA", SkillType.Ram);
		public static PlayerInput Sniper = new PlayerInput("SN", SkillType.Sniper);
		public static PlayerInput Tripleshot = new PlayerInput("TR", SkillType.Tripleshot);
		public static PlayerInput Shaman = new PlayerInput("SH", SkillType.Shaman);
		public static PlayerInput Doctor = new PlayerInput("DO", SkillType.Doctor);
		public static PlayerInput Axe = new PlayerInput("AX", SkillType.Axe);
		public static PlayerInput Lightning = new PlayerInput("LI", SkillType.Lightning);

		public static PlayerInput Complete = new PlayerInput("End", SkillType.None);

		public static PlayerInput Auto = new PlayerInput("A", SkillType.None);

		private PlayerInput(string code, SkillType skillType) {
			Code = code;
			SkillType = skillType;
		}

		/// <summary>
		/// Buy codes have the form "+{id}x{F or R}": for example, free skill 12 gives "+12xF" and
		/// bought skill 7 gives "+7xR". SkillType keeps its default value here.
		/// </summary>
		private PlayerInput(bool free, int skillId) {
			Code = "+" + skillId + "x" + (free ? "F" : "R");
			IsFree = free;
			BuySkillId = skillId;
		}

		public static PlayerInput BuySkillInBattle(bool free, int skillId) {
			return new PlayerInput(free, skillId);
		}

		public string Code { get; private set; }

		public SkillType SkillType { get; private set; }

		public bool IsFree { get; private set; }

		public int BuySkillId { get; private set; }

		/// <summary>
		/// For fixed codes the shared instance comes back, so those can be compared by reference.
		/// Buy codes always yield a new instance.
		/// </summary>
		public static PlayerInput FromCode(string code) {

			// check classic

			if (code == Left.Code) return Left;
			if (code == Right.Code) return Right;
			if (code == Up.Code) return Up;
			if (code == Down.Code) return Down;

			if (code == Kidd.Code) return Kidd;
			if (code == Health.Code) return Health;
			if (code == Napalm.Code) return Napalm;
			if (code == Barrel.Code) return Barrel;
			if (code == Armor.Code) return Armor;
			if (code == Ram.Code) return Ram;
			if (code == Sniper.Code) return Sniper;
			if (code == Tripleshot.Code) return Tripleshot;
			if (code == Shaman.Code) return Shaman;
			if (code == Doctor.Code) return Doctor;
			if (code == Axe.Code) return Axe;
			if (code == Lightning.Code) return Lightning;

			if (code == Complete.Code) return Complete;

			// check buy in battle

			if (code.StartsWith("+")) {
				// Tracing "+12xF": the x is at index 3, Substring(1, 2) gives "12", and the tail
				// "F" marks it free. A code with no x gives index -1, and then Substring throws; a
				// non-numeric id makes int.Parse throw.
				int splitIndex = code.IndexOf("x", StringComparison.Ordinal);
				int skillId = int.Parse(code.Substring(1, splitIndex - 1));
				// Only an F right after the x counts as free; "R" or anything else gives false.
				bool free = code.Substring(splitIndex + 1).StartsWith("F");
				return new PlayerInput(free, skillId);
			}

			throw new ArgumentOutOfRangeException("Unknown code: " + code);

		}

	}
}
