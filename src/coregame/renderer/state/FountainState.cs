/*
 * Shows a fountain as a coloured tag on a tiled base div. Fountain.Color picks the tag colour from
 * a three-entry table, and -1 makes Update's lambda destroy the tag and add a looping fire
 * animation once. Hide destroys the base together with everything added to it.
 */
using UnityEngine;
using coregame.engine.mapobject;
using coregame.engine.tile;
using ui.x;
using ui.x.iface;
using coregame.engine.mapobject.impl;
using coregame.renderer.maneuver;

namespace coregame.renderer.state
{
    public class FountainState : MapObjectState
    {
        IObj _base;
        IImg _tag;
        IObj _fire;

        public FountainState(MapObject mapObject) : base(mapObject)
        {
        }

        public override Chainable Show(IObj root, Tile tile)
        {
            _base = C.DivTiled(tile.X, tile.Y);
            _tag = X.Img("coregame.tag", 0, 1400);
            _tag.Color = colors[((Fountain)MapObject).Color];

            return Ext.Then(M.Create(root, _base), M.Create(_base, _tag));
        }

        public override Chainable Hide()
        {
            return M.Destroy(_base);
        }

        /// <summary>
        /// Indexed by Fountain.Color. Indices 0 to 2 are valid. Any value other than these and -1
        /// throws IndexOutOfRangeException.
        /// </summary>
        static Color32[] colors = new Color32[] { new Color32(255, 0, 0, 255), new Color32(255, 166, 0, 255), new Color32(196, 255, 0, 255) };
        public override Chainable Update()
        {
            return M.Lambda(() =>
            {
                int color = ((Fountain)MapObject).Color;
                if (_tag != null)
                    if (color == -1)
                    {
                        _tag.Destroy();
                        _tag = null;
                    }
                    else
                    {
                        _tag.Color = colors[color];
                    }
                // The _fire check adds the fire only once, even when Update runs again with -1.
                if (color == -1 && _fire == null)
                {
                    _fire = C.AniInfinite("ani.fire", Conf.DefaultFps, 0, 0, 399);
                    _base.Add(_fire);
                }
            });
        }
    }
}
