/*
 * Produces one automatic move for the hero each call. It looks for the closest attackable object
 * among monsters, potions, collectables, bosses and boxes. If none is found, it looks among
 * mission items and chests. A found target that sits up, left or right of the hero yields that
 * direction. Every other outcome yields Down.
 */
using coregame.engine.clinq;
using coregame.engine.ctx;
using coregame.engine.input;
using coregame.engine.mapobject;

namespace coregame.engine.robo
{
    public static class Robo
    {
        public static PlayerInput GetInput(Context ctx)
        {
            // The null-coalescing chain means the second type set is searched only when the first
            // finds nothing.
            return NavigateTo(_types1, ctx) ?? NavigateTo(_types2, ctx) ?? PlayerInput.Down;
        }

        /// <summary>
        /// Returns null when no object of these types is found, which lets GetInput fall through to
        /// the next set.
        /// </summary>
        private static PlayerInput NavigateTo(MapObjectType[] types, Context ctx)
        {
            var closest = Map.Q.Filter(types).ClosestAttackable(ctx.Me);
            // First being non-null marks a found object; Second is the tile compared with the
            // hero's neighbours.
            if (closest.First != null)
            {
                if (ctx.Me.UpTile == closest.Second)
                {
                    return PlayerInput.Up;
                }

                if (ctx.Me.LeftTile == closest.Second)
                {
                    return PlayerInput.Left;
                }

                if (ctx.Me.RightTile == closest.Second)
                {
                    return PlayerInput.Right;
                }

                // Any found target that is not directly up, left or right, including one farther
                // away, produces Down.
                return PlayerInput.Down;
            }

            return null;
        }

        private static MapObjectType[] _types1 = new[]
        {
            MapObjectType.Monster, MapObjectType.Potion, MapObjectType.Collectable, MapObjectType.Boss,
            MapObjectType.Box
        };

        private static MapObjectType[] _types2 = new[] {MapObjectType.MissionItem, MapObjectType.Chest};
    }
}
