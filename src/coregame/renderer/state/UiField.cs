/*
 * Keeps per-tile images for a w by h field. Fog images sit at layer 1200, revealed base images at
 * 200, and highlight tags at 1401. The constructor only records asset keys and marks every tile
 * fogged. SpawnField then creates the fog, and RemoveFog reveals tiles one at a time.
 * UpdateTileBase and UpdateTileHighlight change single tiles directly instead of returning
 * maneuvers.
 */
using System;
using System.Collections.Generic;
using coregame.renderer.maneuver;
using coregame.renderer.maneuver.raw;
using coregame.engine.tile;
using UnityEngine;
using ui.x;
using ui.x.iface;
using IImg = ui.x.iface.IImg;

namespace coregame.renderer.state {
    public class UiField {
        static Color32[] colors = {
            new Color32(255, 0, 0, 255),
            new Color32(255, 166, 0, 255),
            new Color32(196, 255, 0, 255)
        };


        readonly IObj[,] _baseElements;
        readonly string[,] _baseKeys;
        readonly IObj[,] _fogElements;
        /// <summary>
        /// A tile stays true here until RemoveFog reveals it. Only revealed tiles get an entry in
        /// _baseElements.
        /// </summary>
        readonly bool[,] _fogged;
        readonly string[,] _fogKeys;
        readonly IImg[,] _highlights;
        readonly int _h;
        readonly IObj _root;
        readonly int _w;

        // -----

        public UiField(int w, int h, IList<Tile> map, IObj root) {
            _w = w;
            _h = h;
            _root = root;

            _fogged = new bool[w, h];
            _baseKeys = new string[w, h];
            _fogKeys = new string[w, h];
            _fogElements = new IObj[w, h];
            _baseElements = new IObj[w, h];
            _highlights = new IImg[w, h];

            for (var x = 0; x < w; x++) {
                for (var y = 0; y < h; y++) {
                    // The map is a flat row-major list. With w = 5, tile (2, 3) reads index 2 +
                    // 5·3 = 17.
                    var location = map[x + w * y];

                    _fogged[x, y] = true;
                    _baseKeys[x, y] = location.AssetKeyBase;
                    _fogKeys[x, y] = location.AssetKeyFog;
                }
            }
        }

        public Chainable SpawnField() {
            var waves = M.Empty();

            for (var x = 0; x < _w; x++) {
                for (var y = 0; y < _h; y++) {
                    IObj bg = _fogElements[x, y] = C.ImgTiled(_fogKeys[x, y], x, y, 1200);
                    _fogged[x, y] = true;
                    // Each tile's creation is forked so that all tiles run in parallel. Each one
                    // starts after its own random delay of 0 to 0.3 s.
                    waves.Fork(new WaitManeuver(UnityEngine.Random.value * .3).Then(new CreateElementManeuver(_root, bg)));
                }
            }

            return waves.Then(new WaitManeuver(.3));
        }

        public Chainable RemoveFog(int x, int y) {
            // A tile that is already revealed yields an empty maneuver, so repeated calls never
            // add a second base image.
            if (!_fogged[x, y]) return M.Empty();

            _fogged[x, y] = false;

            IObj e = _baseElements[x, y] = C.ImgTiled(_baseKeys[x, y], x, y, 200);
            // The base image is created below the fog first. The fog image is destroyed only after
            // a random wait of up to 0.1 s.
            return M.Create(_root, e).Then(M.Wait(UnityEngine.Random.value * .1)).Then(M.Destroy(_fogElements[x, y]));
        }

        public void UpdateTileBase(Tile location) {
            var x = location.X;
            var y = location.Y;

            _baseKeys[x, y] = location.AssetKeyBase;
            // For a fogged tile only the key is stored. RemoveFog builds the image from that key
            // later.
            if (!_fogged[x, y]) {
                _baseElements[x, y].Destroy();
                _baseElements[x, y] = C.ImgTiled(location.AssetKeyBase, x, y, 200);
                _root.Add(_baseElements[x, y]);
            }
        }

        public void UpdateTileHighlight(Tile location, int highlight) {
            var x = location.X;
            var y = location.Y;

            var img = _highlights[x, y];
            if (highlight == 0) {
                if (img != null) {
                    img.Destroy();
                    _highlights[x, y] = null;
                }
            }
            else {
                if (img == null) {
                    img = C.ImgTiled("coregame.tag", x, y, 1401);
                    _root.Add(img);
                    _highlights[x, y] = img;
                }

                // Highlight 1 and 2 map to the first and second colors, and 3 or above all share
                // the third. A highlight of 0 removes the tag.
                img.Color = colors[highlight > 3 ? 2 : highlight - 1];
            }
        }
    }
}
