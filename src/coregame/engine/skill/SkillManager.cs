/*
 * Holds the configured skills and turns game events into per-turn energy. Kill, attack and damage
 * events raise the pending amount to the largest recharge seen this turn rather than adding them
 * up. AddEnergy then gives that amount to every skill and resets it to the step recharge.
 */
using System;
using System.Collections.Generic;
using coregame.engine.ctx;
using coregame.engine.input;
using coregame.pvp;
using utils.SimpleJSON;

namespace coregame.engine.skill {
public class SkillManager {
	private readonly Dictionary<SkillType, Skill> _skills = new Dictionary<SkillType, Skill>();

	public readonly List<Skill> SkillsList = new List<Skill>();

	public readonly int KillRecharge;
	public readonly int StepRecharge;
	public readonly int AttackRecharge;
	public readonly int DamageRecharge;

	private int _energyPerTurn;

	public SkillManager(JSONNode config, JSONNode rechargeConfig) {
		if (config != null) {
			foreach (JSONNode node in config.AsArray) {
				Skill s = Skill.FromJson(node);
				// If a skill type repeats, this dictionary keeps the last entry, while SkillsList
				// keeps both.
				_skills[s.GetSkillType()] = s;
				SkillsList.Add(s);
			}
		}
		KillRecharge = rechargeConfig["kill"];
		StepRecharge = rechargeConfig["step"];
		AttackRecharge = rechargeConfig["attack"];
		DamageRecharge = rechargeConfig["receiveDamage"];
		_energyPerTurn = StepRecharge;
	}

	public Chainable ProcessUseSkillInput(SkillType skillType, Context ctx) {
		Skill s = _skills[skillType];
		return s.Apply(ctx);
	}

	public void OnKill() {
		// Example with step 1, attack 3 and kill 5: an attack and then a kill in one turn grant 5,
		// not 8.
		_energyPerTurn = Math.Max(_energyPerTurn, KillRecharge);
	}

	public void OnAttack() {
		_energyPerTurn = Math.Max(_energyPerTurn, AttackRecharge);
	}

	public void OnGetDamage() {
		_energyPerTurn = Math.Max(_energyPerTurn, DamageRecharge);
	}

	public void AddEnergy(Context ctx) {
		foreach (Skill s in SkillsList) {
			s.Add(_energyPerTurn);
		}
		_energyPerTurn = StepRecharge;
	}

	public void BuySkill(PlayerInput input, Context ctx) {
		Skill skill = SkillsList.Find(s => s.SkillId == input.BuySkillId);
		// Buying fills the skill by its Cap, so a skill with the input's BuySkillId is expected to
		// be present.
		skill.Add(skill.Cap);
	}
}
}
