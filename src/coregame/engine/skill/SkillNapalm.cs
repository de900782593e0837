/*
 * Napalm burns the tiles around the user. In solo play each tile lights with a distance-delayed
 * animation, and a monster on it starts burning at once through a fire boost. In PvP a fire mod is
 * attached to every enemy fighter in the area and kept in _mods, and Tick advances these mods each
 * turn until their cooldown reaches zero. All burns are forked into one group so they play
 * together, and a 0.3 s wait follows.
 */
using System.Collections.Generic;
using coregame.engine.boost.impl;
using coregame.engine.clinq;
using coregame.engine.ctx;
using coregame.engine.effect;
using coregame.engine.ext;
using coregame.engine.mapobject;
using coregame.engine.mapobject.impl;
using coregame.engine.tile;
using coregame.pvp;
using coregame.pvp.fmod;
using utils.SimpleJSON;

namespace coregame.engine.skill {
public class SkillNapalm : Skill {
	private int _damage;
	private int _radius;
	private int _duration;

	/// <summary>
	/// Fire mods created by PvpApply, kept until their cooldown reaches zero.
	/// </summary>
	private List<ModFire> _mods = new List<ModFire>();

	public SkillNapalm(JSONNode config) : base(config) {
		JSONArray arr = config["params"].AsArray;
		_damage = arr[0].AsInt;
		_radius = arr[1].AsInt;
		_duration = arr[2].AsInt;
	}

	public override SkillType GetSkillType() {
		return SkillType.Napalm;
	}

	protected override Chainable ApplyInternal(Context ctx) {
		Chainable group = ctx.Renderer.ShowEffect(SoundEffect.Napalm, null);

		// Each burn waits 0.12 s per unit of distance from the hero, so a tile 3 units away lights
		// after 0.36 s.
		foreach (Tile tile in ctx.PathFinder.GetTilesForNapalm(ctx.Hero.Location, _radius)) {
			double dist = ctx.PathFinder.GetLinearDistance(tile, ctx.Hero.Location);
			Chainable c = ctx.Renderer
				.Wait(0.12 * dist)
				.Then(ctx.Renderer.ShowEffect(new AniEffect("ani.burn"), tile));
			MapObject mapObject = tile.Qu.Filter(MapObjectType.Monster).Any();
			if (mapObject != null) {
				BoostFire bf = new BoostFire(_duration, _damage, (Character)mapObject);
				c
					.Then(((Character)mapObject).AddBoost(bf, ctx))
					.Then(bf.DoBurn(ctx));
				if (!((Character)mapObject).IsAlive()) {
					ctx.SkillManager.OnKill();
				}
				else {
					ctx.SkillManager.OnAttack();
				}
			}
			group.Fork(c);
		}

		// A net on the user's own tile is untied in a separate fork.
		MapObject net = ctx.Me.Qu.Filter(MapObjectType.Net).Any();
		if (net != null) {
			ctx.Fork(((Net)net).Untie(ctx));
		}

		return group.Then(ctx.Renderer.Wait(0.3));
	}

	public override Chainable Tick(Context ctx) {
		Chainable res = ctx.Renderer.Empty();
		// Walking backwards lets RemoveAt drop finished mods without skipping the next one.
		for (int i = _mods.Count - 1; i >= 0; i--) {
			res.Fork(_mods[i].Tick(ctx));
			if (_mods[i].Cooldown == 0) {
				_mods.RemoveAt(i);
			}
		}
		return res;
	}

	public override Chainable PvpApply(Context ctx, Fighter owner) {
		CQuery<MapObject> tiles = owner.Location.Qu.NapalmTiles(_radius);
		List<Fighter> enemies = tiles.PvpEnemy(owner.Team).ToList();

		if (enemies.Count == 0)
			return null;

		Amount = 0;

		Chainable group = ctx.Renderer.UpdateSkillNode(this, PvpOwner.Team != ctx.TargetTeam).Then(ctx.Renderer.ShowEffect(SoundEffect.Napalm, null));
		tiles.ForEachTile(tile => {
			// Uses the same 0.12 s per unit delay as solo play, measured from the owner.
			double dist = ctx.PathFinder.GetLinearDistance(tile, owner.Location);
			Chainable c = ctx.Renderer
				.Wait(0.12 * dist)
				.Then(ctx.Renderer.ShowEffect(new AniEffect("ani.burn"), tile));
			group.Fork(c);
		});

		bool killed = false;
		for (int i = enemies.Count - 1; i >= 0; i--) {
			Fighter f = enemies[i];
			if (f == null)
				continue;

			// The mod gets one more turn than configured and is ticked once right after Init.
			ModFire mf = new ModFire(f, PvpOwner, _duration + 1, _damage);
			group.Fork(mf.Init(ctx).Then(mf.Tick(ctx)));
			if (!f.IsAlive())
				killed = true;
			_mods.Add(mf);
		}

		// One recharge covers the whole cast: the kill value if any fighter reports not alive at
		// this point, otherwise the attack value.
		group.Then(owner.Skill.AddForPvp(killed ? ctx.SkillManager.KillRecharge : ctx.SkillManager.AttackRecharge, ctx));

		return group.Then(ctx.Renderer.Wait(0.3));
	}
}

}
