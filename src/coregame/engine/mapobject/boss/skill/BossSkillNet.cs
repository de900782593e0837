/*
 * Boss skill that spawns nets the way the fountain skill spawns fountains: one on the hero and up
 * to amount minus one on distinct clear tiles near the boss. Unlike the fountain skill, it only
 * restarts its cooldown once no net is left on the map.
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
public class BossSkillNet : BossSkill {
    private static readonly List<int> Colors = new List<int> {Net.Red, Net.Orange, Net.Green};

    private readonly int _amount;
    private readonly int _radius;
    private readonly int _cooldown;
    private readonly int _lifetime;
    private int _waitMoves;

    public BossSkillNet(JSONNode config) {
        _amount = config["amount"].AsInt;
        _radius = config["radius"].AsInt;
        _cooldown = config["cooldown"].AsInt;
        _lifetime = config["lifetime"].AsInt;
    }

    public override Chainable Turn(Boss owner, Context ctx) {
        var chain = ctx.Renderer.Empty();
        // -1 means waiting for the spawned nets to vanish. With cooldown 2, the turn that finds
        // none sets 1, the next turn sets 0 and the turn after that spawns.
        if (_waitMoves < 0) {
            var net = Map.Q.Filter(MapObjectType.Net).Exists();
            if (!net) {
                _waitMoves = _cooldown - 1;
            }
        }
        else if (_waitMoves == 0) {
            var tiles = ctx.PathFinder.GetTilesInRadius(owner.Location, _radius).Where(TileExt.Clear).ToList();
            chain.Then(SpawnNet(ctx.Hero.Location, ctx));
            for (int i = 0; i < _amount - 1; i++) {
                if (tiles.Count == 0) {
                    break;
                }

                var tile = ctx.RandomItem(tiles);
                tiles.Remove(tile);
                chain.Then(SpawnNet(tile, ctx));
            }

            // Enters the waiting state, so the countdown only starts after every net is gone.
            _waitMoves = -1;
        }
        else {
            _waitMoves--;
        }

        return chain;
    }

    private Chainable SpawnNet(Tile location, Context ctx) {
        return new Net(ctx.RandomItem(Colors), location, _lifetime)
            .Show(ctx).Then(Action.OpenMap(location));
    }
}
}
