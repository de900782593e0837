/*
 * Draws a teleport's image on its tile at layer 400. It is tinted with the stage item's teleport
 * color while the teleport is active and is white otherwise. Show creates the image and sets its
 * color before the create maneuver runs. Update wraps the recoloring in a lambda maneuver. Show
 * must come before Update or Hide, since both use the image it stores.
 */
using coregame.engine.mapobject;
using coregame.engine.mapobject.impl;
using coregame.engine.tile;
using coregame.renderer.maneuver;
using state.items;
using ui.x.iface;
using UnityEngine;

namespace coregame.renderer.state {
    public class TeleportState : MapObjectState {
        readonly SStage _stage;

        IImg _img;

        public TeleportState(MapObject mapObject, SStage stage) : base(mapObject) {
            _stage = stage;
        }

        public override Chainable Show(IObj root,Tile tile) {
            _img = C.ImgTiled("coregame.teleport", tile.X, tile.Y, 400);
            UpdateColor();
            return M.Create(root, _img);
        }

        public override Chainable Update() {
            return M.Lambda(UpdateColor);
        }

        public override Chainable Hide() {
            return M.Destroy(_img);
        }

        // -----

        void UpdateColor() {
            var c = _stage.LibItem.TeleportColor;
            // Each color component is cast to byte, so an int above 255 keeps only its low eight
            // bits.
            _img.Color = ((Teleport) MapObject).Active ? new Color32((byte) c[0], (byte) c[1], (byte) c[2], 255) : new Color32(255, 255, 255, 255);
        }
    }
}
