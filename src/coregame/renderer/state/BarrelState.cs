/*
 * Shows a barrel with a looping fire animation landing on a tile. Show creates a tiled base div
 * and the barrel, scales the barrel from 0.3 to 1 over 0.7 s, and lowers its z after 0.3 s. It
 * then hops the barrel along y = 700·v(v−1), which reaches -175 at v = 0.5 and returns to 0. Hide
 * destroys only the barrel and leaves the base div in place.
 */
using coregame.engine.mapobject;
using coregame.engine.tile;
using ui.q.types;
using ui.x;
using ui.x.iface;
using ui.x.support;
using coregame.engine.mapobject.impl;
using coregame.renderer.maneuver;

namespace coregame.renderer.state
{
    public class BarrelState : MapObjectState
    {
        IObj _base, _barrel;

        public BarrelState(MapObject mapObject) : base(mapObject)
        {
        }

        public override Chainable Show(IObj root, Tile tile)
        {
            _base = C.DivTiled(tile.X, tile.Y);
            // Starts at z 1400, above the 400 and 600 that MapObjectState uses for frames and
            // content, and is dropped to 400 during the show.
            _barrel = X.ImgFixed("coregame.enemy.barrel", null, null, 0, 0, 0, 0, null, null, 0, 0, 1, 1, 0, 1400,
                children: X.AniFixed("ani.fire", AniConfig.Infinite, null, -15, 15, 1));

            return Ext.Then(Ext.Fork(Ext.Fork(Ext.Then(
                            M.Create(root, _base),
                            M.Create(_base, _barrel)),
                            M.Scale(_barrel, 0.3, 1, 0.7, Easing.Linear)),
                            Ext.Then(M.Wait(0.3), M.Lambda(() => _barrel.Z = 400))),
                            M.CurveMove(_barrel, 0.6, (v) => 0, (v) => 700 * (v * (v - 1))));
        }

        public override Chainable Hide()
        {
            return M.Destroy(_barrel);
        }
    }
}
