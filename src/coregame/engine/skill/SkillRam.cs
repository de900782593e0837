/*
 * Ram shoves enemies from the row next to the user outward in one of four directions. Directions
 * are tried from a random starting index, and the one with the most pushable targets, capped at
 * the power value, wins. On a tie the earlier direction in that random order wins. Up to power
 * targets then take damage, and survivors slide to their landing tiles.
 */
using System;
using System.Collections.Generic;
using coregame.engine.action;
using coregame.engine.clinq;
using coregame.engine.ctx;
using coregame.engine.effect;
using coregame.engine.mapobject;
using coregame.engine.mapobject.impl;
using coregame.engine.tile;
using coregame.pvp;
using utils.lang;
using utils.SimpleJSON;

namespace coregame.engine.skill {
public class SkillRam : Skill {
	/// <summary>
	/// Direction vectors for indexes 0 to 3; the index times 90 gives the push effect angle.
	/// </summary>
	private static int[] _x = {1, 0, -1, 0};
	private static int[] _y = {0, 1, 0, -1};

	private int _dist;
	private int _power;
	private int _damage;

	public SkillRam(JSONNode config) : base(config) {
		JSONArray arr = config["params"].AsArray;
		_dist = arr[0];
		_power = arr[1];
		_damage = arr[2];
	}

	public override SkillType GetSkillType() {
		return SkillType.Ram;
	}

	protected override Chainable ApplyInternal(Context ctx) {
		return GetEffect(ctx.Hero.Location, t => t.Qu.Filter(MapObjectType.Monster).Any(), ctx) ?? ctx.Renderer.Empty();
	}

	private Chainable GetEffect(Tile location, Func<Tile, MapObject> enemyFinder, Context ctx, Fighter owner = null) {
		int max = -1;
		int bestOr = -1;

		List<Pair<MapObject, Tile>> best = null;

		int r = ctx.RandomInt(4);
		for (int j = 0; j < 4; j++) {
			int i = (j + r) % 4;
			List<Pair<MapObject, Tile>> res = GetTargets(location, _x[i], _y[i], enemyFinder, ctx);
			int n = res.Count;
			if (n > 0) {
				// Capping before comparing means that 5 targets and 3 targets tie when power is 3.
				if (n > _power) n = _power;
				if (n > max) {
					bestOr = i;
					max = n;
					best = res;
				}
			}
		}

		if (best == null)
			return null;

		Chainable res2 = ctx.Renderer.ShowEffect(new PushEffect(bestOr * 90), location);

		int count = best.Count < _power ? best.Count : _power;
		bool g = false;
		for (int i = 0; i < count; i++) {
			// Picking at random with removal means no target is hit twice.
			int pick = ctx.RandomInt(best.Count);
			var target = best[pick];
			best.RemoveAt(pick);
			MapObject m = target.First;
			if (m is Enemy) {
				Enemy e = (Enemy)m;
				ctx.Fork(e.IncreaseHp(-_damage, ctx));
				// A target killed by the hit is not moved.
				if (!e.IsAlive())
					continue;
			}
			else if (m is Fighter) {
				Fighter f = (Fighter)m;
				ctx.Fork(f.IncreaseHp(-_damage, owner, ctx));
				if (!f.IsAlive())
					continue;
			}

			target.First.MoveToLocation(target.Second);
			res2.Fork(ctx.Renderer.PushEnemy(target.First, target.Second));
			g = true;
		}

		if (g) {
			res2.Then(ctx.Renderer.Wait(0.2));
		}

		return res2;
	}

	private List<Pair<MapObject, Tile>> GetTargets(Tile location, int dx, int dy, Func<Tile, MapObject> enemyFinder, Context ctx) {
		int x = location.X;
		int y = location.Y;

		var res = new List<Pair<MapObject, Tile>>();

		for (int i = -1; i < 2; i++) {
			// For direction (1,0) at (5,5), i walks the three tiles in front of the user: (6,4),
			// (6,5) and (6,6).
			Tile fr = ctx.GetTileOrNullAt(x + dx + i * dy, y + dy + i * dx);
			if (fr == null)
				continue;
			MapObject e = enemyFinder(fr);
			if (e == null)
				continue;

			Tile where = null;
			// Scans up to _dist tiles past the enemy and stops at the first non-sea tile. The
			// landing is the farthest steppable tile, so with dist 2 an enemy at (6,5) can land on
			// (7,5) or (8,5).
			for (int j = 0; j < _dist; j++) {
				Tile t2 = ctx.GetTileOrNullAt(x + dx * (j + 2) + i * dy, y + dy * (j + 2) + i * dx);
				if (!t2.Sea())
					break;
				if (t2.CanStep())
					where = t2;
			}

			if (where != null)
				res.Add(new Pair<MapObject, Tile>(e, where));
		}

		return res;
	}

	public override Chainable Tick(Context ctx) {
		return null;
	}

	public override Chainable PvpApply(Context ctx, Fighter owner) {
		Chainable c = GetEffect(owner.Location, t => t.Qu.PvpEnemy(owner.Team).Any(), ctx);
		if (c != null) {
			Amount = 0;
			return ctx.Renderer.UpdateSkillNode(this, PvpOwner.Team != ctx.TargetTeam).Then(c);
		}

		return null;
	}
}
}
