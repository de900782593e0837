/*
 * Places a trap's image, taken from its static-item asset key, on its tile at layer 400. Hide
 * destroys the image that Show stored.
 */
using coregame.engine.mapobject;
using coregame.engine.mapobject.impl;
using coregame.engine.tile;
using coregame.renderer.maneuver;
using ui.x;
using ui.x.iface;

namespace coregame.renderer.state {
    public class TrapState : MapObjectState {
        IObj _mine;

        public TrapState(MapObject mapObject) : base(mapObject) { }

        public override Chainable Show(IObj root, Tile tile) {
            return M.Create(root, _mine = C.ImgTiled(((StaticItem) MapObject).AssetKey, tile.X, tile.Y, 400));
        }

        public override Chainable Hide() {
            return M.Destroy(_mine);
        }
    }
}
