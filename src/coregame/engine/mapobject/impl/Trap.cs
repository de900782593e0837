/*
 * A mine that arms when the player comes within aggressivity of it and explodes after a countdown.
 * Arming opens the map around it and highlights every tile in radius with the remaining timer.
 * Each later turn refreshes the highlight until the timer reaches zero. The blast then clears the
 * highlights, removes walls, damages every character in radius and removes the trap.
 */
using coregame.engine.ctx;
using coregame.engine.effect;
using coregame.engine.tile;
using coregame.model.tile;
using utils.SimpleJSON;

namespace coregame.engine.mapobject.impl
{
    public class Trap : StaticItem
    {
        private int _damage;
        private int _radius;
        private int _aggressivity;
        private int _timeout;
        /// <summary>
        /// -1 means unarmed; any other value is the number of turns left before the blast.
        /// </summary>
        private int _timer = -1;

        public Trap(JSONNode config, JSONNode proto) : base(config, proto)
        {
            _damage = proto["damage"].AsInt;
            _radius = proto["radius"].AsInt;
            _aggressivity = proto["aggressivity"].AsInt;
            _timeout = proto["timeout"].AsInt;
        }

        public override Chainable Turn(Context ctx)
        {
            Chainable result = ctx.Renderer.Empty();

            if (_timer == -1 && ctx.PathFinder.IsWithinRadiusLinear(Location, ctx.Me, _aggressivity))
            {
                // The extra 1 is spent by the decrement below in the same turn. With timeout 3,
                // the trap arms at 4 and shows 3, then 2 and 1 on later turns, and explodes on the
                // third turn after arming. With timeout 0 it explodes on the arming turn.
                _timer = _timeout + 1;
                result.Then(ext.Action.OpenMap(Location, _radius, false));
                foreach (var t in ctx.PathFinder.GetTilesInRadius(Location, _radius))
                {
                    result.Then(t.SetHighlight(_timer, Id, ctx));
                }
            }

            if (_timer != -1)
            {
                _timer--;

                if (_timer > 0)
                {
                    foreach (var t in ctx.PathFinder.GetTilesInRadius(Location, _radius))
                    {
                        result.Then(t.SetHighlight(_timer, Id, ctx));
                    }
                }
                else
                {
                    result.Fork(ctx.Renderer.ShowEffect(SoundEffect.Mine, null));
                    foreach (var t in ctx.PathFinder.GetTilesInRadius(Location, _radius))
                    {
                        result.Then(t.SetHighlight(0, Id, ctx).Fork(ctx.Renderer.ShowEffect(new AniEffect("ani.blast"), t)));
                        // Walls inside the blast are removed, using the trap tile's asset key
                        // base.
                        if (t.TerrainType == TerrainType.Wall)
                        {
                            result.Then(t.RemoveWall(Location.AssetKeyBase, ctx));
                        }

                        t.Qu.ForEach(o =>
                        {
                            // Damage hits any Character on each blast tile, whatever its team.
                            if (o is Character character)
                            {
                                result.Fork(character.IncreaseHp(-_damage, ctx));
                            }
                        });
                    }

                    Location.RemoveObject(this); // to prevent infinite update during attacking
                    result.Then(Hide(ctx));
                }
            }
            return result;
        }

        public override MapObjectType GetMapObjectType() =>
            MapObjectType.Trap;
    }
}
