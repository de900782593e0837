/*
 * Sniper fires one power attack at an enemy within the radius: a random monster in solo play, or
 * the weakest enemy fighter in PvP. In PvP the cast also adds a kill or attack recharge.
 */
using System;
using System.Collections.Generic;
using coregame.engine.action;
using coregame.engine.clinq;
using coregame.engine.ctx;
using coregame.engine.ext;
using coregame.engine.mapobject;
using coregame.pvp;
using utils.SimpleJSON;

namespace coregame.engine.skill {
public class SkillSniper : Skill {
	private readonly int _damage;
	private readonly int _radius;

	public SkillSniper(JSONNode config) : base(config) {
		JSONArray arr = config["params"].AsArray;
		_damage = arr[0].AsInt;
		_radius = arr[1].AsInt;
	}

	public override SkillType GetSkillType() {
		return SkillType.Sniper;
	}

	protected override Chainable ApplyInternal(Context ctx) {
		MapObject t = ctx.Me.Qu.Circle(_radius).Filter(MapObjectType.Monster).Random();
		// Solo play returns an empty chain, not null, when nothing is in range, unlike PvpApply.
		return t != null
			? PowerAttack.Apply(ctx.Hero, new List<MapObject> {t}, AttackType.Sniper, _damage, ctx)
			: ctx.Renderer.Empty();
	}

	public override Chainable Tick(Context ctx) {
		return null;
	}

	public override Chainable PvpApply(Context ctx, Fighter owner) {
		// Maximizing the negated health picks the lowest: with health 40 and 15, -15 wins, so the
		// fighter with 15 is shot.
		Fighter fighter = owner.Location.Qu.Circle(_radius).PvpEnemy(owner.Team).MaxBy(f => -f.Health);
		if (fighter == null)
			return null;

		Amount = 0;

		Chainable res = ctx.Renderer.UpdateSkillNode(this, PvpOwner.Team != ctx.TargetTeam).Then(
			PowerAttack.Apply(owner, new List<MapObject> {fighter}, AttackType.Sniper, _damage, ctx)
		);

		bool killed = !fighter.IsAlive();

		res.Then(owner.Skill.AddForPvp(killed ? ctx.SkillManager.KillRecharge : ctx.SkillManager.AttackRecharge, ctx));

		return res;
	}
}
}
