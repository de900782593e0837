/*
 * Shaman stuns one random enemy within the radius. In solo play a monster gets a shaman boost. In
 * PvP an enemy that already carries a shaman mod has it stripped; otherwise a new mod is attached
 * and kept in _mods, which Tick advances until the mod turns inactive. The stun lasts the
 * configured duration, plus one extra turn drawn with the configured chance.
 */
using System.Collections.Generic;
using System.Linq;
using coregame.engine.boost.impl;
using coregame.engine.clinq;
using coregame.engine.ctx;
using coregame.engine.effect;
using coregame.engine.ext;
using coregame.engine.mapobject;
using coregame.engine.mapobject.impl;
using coregame.pvp;
using coregame.pvp.fmod;
using utils.SimpleJSON;

namespace coregame.engine.skill {
public class SkillShaman : Skill {
	private readonly int _radius;
	private readonly int _duration;
	private readonly double _extraMoveChance;

	private List<ModShaman> _mods = new List<ModShaman>();

	public SkillShaman(JSONNode config) : base(config) {
		JSONArray arr = config["params"].AsArray;
		_radius = arr[0].AsInt;
		_duration = arr[1].AsInt;
		_extraMoveChance = arr[2].AsDouble;
	}

	public override SkillType GetSkillType() {
		return SkillType.Shaman;
	}

	private int Duration() {
		// Draws from the shared Context.Instance; with a duration of 2 and a chance of 0.25, the
		// result is 3 a quarter of the time.
		return _duration + (Context.Instance.RandomBool(_extraMoveChance) ? 1 : 0);
	}

	protected override Chainable ApplyInternal(Context ctx) {
		Chainable ch = ctx.Renderer.ShowEffect(SoundEffect.Stun, null);
		Enemy ex = ctx.Me.Qu.Circle(_radius).Filter(MapObjectType.Monster).Filter<Enemy>(F.Enemy).Random();
		if (ex != null) {
			ch.Then(Action.OpenMap(ex.Location, 1, true));
			ch
				.Then(ex.AddBoost(new BoostShaman(Duration()), ctx))
				.Then(ctx.Renderer.ShowEffect(new AniEffect("ani.shaman.action"), ctx.Me));
			MapManager.UpdateFlags(ex);
		}
		return ch;
	}

	public override Chainable Tick(Context ctx) {
		Chainable res = ctx.Renderer.Empty();
		for (int i = _mods.Count - 1; i >= 0; i--) {
			Chainable chainable = _mods[i].Tick(ctx);
			if (chainable != null) {
				res.Fork(chainable);
			}
			// The backward loop keeps the indexes valid while inactive mods are removed.
			if (!_mods[i].Active) {
				_mods.RemoveAt(i);
			}
		}
		return res;
	}

	public override Chainable PvpApply(Context ctx, Fighter owner) {
		Fighter f = owner.Location.Qu.Circle(_radius).PvpEnemy(owner.Team).Random();
		if (f == null)
			return null;

		// The charge is spent as soon as a target exists, in both the strip branch and the new-mod
		// branch.
		Amount = 0;

		if (f.IsEnchanted()) {
			// Relies on IsEnchanted meaning a shaman mod is present, because First throws
			// otherwise.
			FMod mod = f.Mods.First(mm => mm.GetModType() == FModType.Shaman);
			return ctx.Renderer.UpdateSkillNode(this, PvpOwner.Team != ctx.TargetTeam).Then(mod.Remove(ctx))
				.Fork(ctx.Renderer.ShowEffect(SoundEffect.Stun, null))
				.Fork(ctx.Renderer.ShowEffect(new AniEffect("ani.shaman.action"), owner.Location));
		}

		ModShaman ms = new ModShaman(PvpOwner, f, Duration());

		_mods.Add(ms);

		return ctx.Renderer.UpdateSkillNode(this, PvpOwner.Team != ctx.TargetTeam).Then(ms.Init(ctx))
			.Fork(ctx.Renderer.ShowEffect(SoundEffect.Stun, null))
			.Fork(ctx.Renderer.ShowEffect(new AniEffect("ani.shaman.action"), owner.Location));
	}
}
}
