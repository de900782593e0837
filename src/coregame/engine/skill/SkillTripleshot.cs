/*
 * Tripleshot hits up to three random enemies within the radius with one power attack: monsters in
 * solo play and enemy fighters in PvP. In PvP the cast also adds a recharge.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using coregame.engine.action;
using coregame.engine.clinq;
using coregame.engine.ctx;
using coregame.engine.effect;
using coregame.engine.ext;
using coregame.engine.mapobject;
using coregame.engine.tile;
using coregame.pvp;
using utils.SimpleJSON;

namespace coregame.engine.skill {
public class SkillTripleshot : Skill {
	private readonly int _damage;
	private readonly int _radius;

	public SkillTripleshot(JSONNode config) : base(config) {
		JSONArray arr = config["params"].AsArray;
		_damage = arr[0].AsInt;
		_radius = arr[1].AsInt;
	}

	public override SkillType GetSkillType() {
		return SkillType.Tripleshot;
	}

	protected override Chainable ApplyInternal(Context ctx) {
		List<MapObject> l = ctx.Me.Qu.Circle(_radius).Filter(MapObjectType.Monster).Random(3);
		// If fewer than three are in range, all of them are hit; if none are, an empty chain is
		// returned.
		return l.Count == 0 ? ctx.Renderer.Empty() : PowerAttack.Apply(ctx.Hero, l, AttackType.Tripleshot, _damage, ctx);
	}

	public override Chainable PvpApply(Context ctx, Fighter owner) {
		List<Fighter> l = owner.Location.Qu.Circle(_radius).PvpEnemy(owner.Team).Random(3);
		if (l.Count == 0)
			return null;
		// PvP returns null without spending the charge when no fighter is in range.
		Amount = 0;

		Chainable res = ctx.Renderer.UpdateSkillNode(this, PvpOwner.Team != ctx.TargetTeam).Then(
			PowerAttack.Apply(owner, l.Cast<MapObject>().ToList(), AttackType.Tripleshot, _damage, ctx));

		// One dead target is enough to earn the kill recharge instead of the attack recharge.
		bool killed = l.Any(t => !t.IsAlive());

		res.Then(owner.Skill.AddForPvp(killed ? ctx.SkillManager.KillRecharge : ctx.SkillManager.AttackRecharge, ctx));

		return res;
	}
}
}
