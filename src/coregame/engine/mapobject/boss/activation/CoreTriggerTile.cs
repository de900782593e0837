/*
 * Boss activation trigger that fires when the hero stands on any tile in a configured list, read
 * as [x, y] pairs from the config's tiles array.
 */
using System.Collections.Generic;
using coregame.engine.ctx;
using utils.lang;
using utils.SimpleJSON;

namespace coregame.engine.mapobject.boss.activation {
public class CoreTriggerTile : CoreTrigger {
    private readonly List<Pair<int, int>> _tiles = new List<Pair<int, int>>();

    public CoreTriggerTile(JSONNode config) : base(null) {
        foreach (JSONNode tile in config["tiles"].AsArray) {
            _tiles.Add(new Pair<int, int>(tile.AsArray[0].AsInt,
                tile.AsArray[1].AsInt));
        }
    }

    /// <summary>
    /// Compares coordinates rather than tile objects, and an empty list never fires.
    /// </summary>
    public override bool IsFired(Context ctx) {
        var xHero = ctx.Hero.Location.X;
        var yHero = ctx.Hero.Location.Y;
        foreach (var tile in _tiles) {
            if (tile.First == xHero && tile.Second == yHero) {
                return true;
            }
        }

        return false;
    }
}
}
