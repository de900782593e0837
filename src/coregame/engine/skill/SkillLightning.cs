/*
 * Chain lightning: starting at the caster, each hop strikes a random enemy within the radius of
 * the previous victim, until the configured count is reached or no enemy is in range. In solo play
 * each victim is reported to the skill manager as an attack or a kill. In PvP the charge is
 * emptied and one recharge is added, the kill value if any victim died.
 */
using System.Collections.Generic;
using System.Linq;
using coregame.engine.action;
using coregame.engine.clinq;
using coregame.engine.ctx;
using coregame.engine.ext;
using coregame.engine.mapobject;
using coregame.engine.mapobject.impl;
using coregame.engine.support;
using coregame.engine.tile;
using coregame.pvp;
using utils.SimpleJSON;

namespace coregame.engine.skill {
public class SkillLightning : Skill {
	private readonly int _count;
	private readonly int _radius;
	private readonly int _damage1;
	private readonly int _damage2;
	private readonly int _damage3;

	public SkillLightning(JSONNode config) : base(config) {
		// Params are read by position: count, radius, then the damage for the first hop, the
		// second hop and every later hop.
		JSONArray arr = config["params"].AsArray;
		_count = arr[0].AsInt;
		_radius = arr[1].AsInt;
		_damage1 = arr[2].AsInt;
		_damage2 = arr[3].AsInt;
		_damage3 = arr[4].AsInt;
	}

	public override SkillType GetSkillType() {
		return SkillType.Lightning;
	}

	protected override Chainable ApplyInternal(Context ctx) {
		List<Character> src = Map.Q.Filter<Character>(F.Enemy).ToList();
		List<Character> l = Pick(src, ctx.Me);
		if (l.Count == 0)
			return ctx.Renderer.Empty();

		Chainable res = ctx.Renderer.Empty();
		Tile from = ctx.Me;
		int i = 0;
		foreach (Character en in l) {
			// The hop index picks the damage: with damages 30, 20 and 10 and a count of 4, the
			// hops deal 30, 20, 10 and 10.
			int dmg = i == 0 ? _damage1 : i == 1 ? _damage2 : _damage3;
			res.Then(ctx.Renderer.Attack(from, en.Location, new Damage(dmg, false, false), AttackType.Lightning)
				.Then(en.IncreaseHp(-dmg, ctx)));
			// The next bolt starts from this victim, which matches the order in which Pick built
			// the chain.
			from = en.Location;

			if (en.IsAlive())
				ctx.SkillManager.OnAttack();
			else
				ctx.SkillManager.OnKill();

			i++;
		}

		return res;
	}

	private List<T> Pick<T>(List<T> src, Tile from) where T : MapObject {
		List<T> result = new List<T>();
		for (int i = 0; i < _count; i++) {
			// Range is measured from the last chosen target, not the caster. Removing the pick
			// from src means no enemy is struck twice, so the chain can end before the count.
			T obj = src.Where(s => s.Location.InRadius(from, _radius)).ToList().TakeRandom();
			if (obj == null) break;

			result.Add(obj);
			src.Remove(obj);
			from = obj.Location;
		}
		return result;
	}

	public override Chainable Tick(Context ctx) {
		return null;
	}

	public override Chainable PvpApply(Context ctx, Fighter owner) {
		List<Fighter> src = Map.Q.PvpEnemy(owner.Team).ToList();
		List<Fighter> enemies = Pick(src, owner.Location);
		if (enemies.Count == 0)
			return null;

		Amount = 0;

		Chainable res = ctx.Renderer.Empty();
		Tile from = owner.Location;
		int i = 0;
		bool killed = false;
		foreach (Fighter en in enemies) {
			int dmg = i == 0 ? _damage1 : i == 1 ? _damage2 : _damage3;
			res.Then(ctx.Renderer.Attack(from, en.Location, new Damage(dmg, false, false), AttackType.Lightning)
				.Then(en.IncreaseHp(-dmg, owner, ctx)));
			from = en.Location;
			if (!en.IsAlive())
				killed = true;

			i++;
		}

		res.Then(owner.Skill.AddForPvp(killed ? ctx.SkillManager.KillRecharge : ctx.SkillManager.AttackRecharge, ctx));
		return res;
	}
}
}
