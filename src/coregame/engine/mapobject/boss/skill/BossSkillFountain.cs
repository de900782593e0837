/*
 * Boss skill that spawns damaging fountains of random colour every cooldown turns. One fountain
 * always goes on the hero's tile, and up to amount minus one more go on distinct random clear
 * tiles within radius of the boss. The countdown is kept in _waitMoves, which starts at zero, so
 * the first call already spawns.
 */
using System.Collections.Generic;
using System.Linq;
using coregame.engine.clinq;
using coregame.engine.ctx;
using coregame.engine.ext;
using coregame.engine.mapobject.impl;
using coregame.engine.tile;
using utils.SimpleJSON;

namespace coregame.engine.mapobject.boss.skill {
public class BossSkillFountain : BossSkill {
    private static readonly List<int> Colors = new List<int> {Fountain.Red, Fountain.Orange, Fountain.Green};

    private readonly int _amount;
    private readonly int _radius;
    private readonly int _cooldown;
    private readonly int _lifetime;
    private readonly int _damage;
    private int _waitMoves;

    public BossSkillFountain(JSONNode config) {
        _amount = config["amount"].AsInt;
        _radius = config["radius"].AsInt;
        _cooldown = config["cooldown"].AsInt;
        _lifetime = config["lifetime"].AsInt;
        _damage = config["damage"].AsInt;
    }

    public override Chainable Turn(Boss owner, Context ctx) {
        var chain = ctx.Renderer.Empty();
        // With cooldown 3, a call spawns and sets 2, the next calls set 1 and then 0, and the
        // fourth call spawns again.
        if (_waitMoves == 0) {
            var tiles = ctx.PathFinder.GetTilesInRadius(owner.Location, _radius).Where(TileExt.Clear).ToList();
            chain.Then(SpawnFountain(ctx.Hero.Location, ctx));
            for (int i = 0; i < _amount - 1; i++) {
                if (tiles.Count == 0) {
                    break;
                }

                // Removing each pick keeps the extra fountains on distinct tiles, and a shortage
                // of clear tiles just gives fewer fountains.
                var tile = ctx.RandomItem(tiles);
                tiles.Remove(tile);
                chain.Then(SpawnFountain(tile, ctx));
            }

            _waitMoves = _cooldown - 1;
        }
        else {
            _waitMoves--;
        }

        return chain;
    }

    private Chainable SpawnFountain(Tile location, Context ctx) {
        return new Fountain(ctx.RandomItem(Colors), location, _lifetime, _damage)
            .Show(ctx).Then(Action.OpenMap(location));
    }
}
}
