using coregame.engine.mapobject;
using coregame.engine.mapobject.impl;
using coregame.engine.tile;
using coregame.renderer.maneuver;
using UnityEngine;
using ui.x;
using ui.x.iface;

namespace coregame.renderer.state {
    /// <summary>
    /// Shows a colored tag on a net tile; a color of -1 removes the tag and plays the rope
    /// animation instead.
    /// </summary>
    public class NetState : MapObjectState {
        static Color32[] colors = {
            new Color32(255, 0, 0, 255),
            new Color32(255, 166, 0, 255),
            new Color32(196, 255, 0, 255)
        };

        IObj _base;
        IImg _tag;
        IObj _rope;

        public NetState(MapObject mapObject) : base(mapObject) { }

        public override Chainable Show(IObj root, Tile tile) {
            _base = C.DivTiled(tile.X, tile.Y);
            _tag = X.Img("coregame.tag", 0, 1400);
            // Color indexes the three-entry palette, so only 0 to 2 are valid here; -1 would
            // throw.
            _tag.Color = colors[((Net) MapObject).Color];
            return M.Create(root, _base).Then(M.Create(_base, _tag));
        }

        public override Chainable Hide() {
            return M.Destroy(_base);
        }

        public override Chainable Update() {
            // The work is deferred into a maneuver so it runs in sequence with the other
            // animations, not when Update is called.
            return M.Lambda(() => {
                var color = ((Net) MapObject).Color;
                if (_tag != null) {
                    // -1 marks an active net; the tag is destroyed once and nulled so later
                    // updates skip it.
                    if (color == -1) {
                        _tag.Destroy();
                        _tag = null;
                    }
                    else {
                        _tag.Color = colors[color];
                    }
                }
                
                // The null check keeps repeated updates from stacking a second rope animation.
                if (color == -1 && _rope == null) {
                    _rope = C.AniLoopAndWait("ani.rope.add", Conf.DefaultFps, 0, 0);
                    _base.Add(_rope);
                }
            });
        }
    }
}
