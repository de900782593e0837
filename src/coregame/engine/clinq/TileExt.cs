/*
 * Null-safe tile tests used by queries and game logic, plus range checks that go through the
 * current context's path finder.
 */
using coregame.engine.ctx;
using coregame.engine.tile;
using coregame.engine.mapobject;
using coregame.model.tile;
using coregame.model;

namespace coregame.engine.clinq {
    public static class TileExt {
        public static bool Clear(this Tile tile) {
            // True only for a sea tile that MapManager also reports as clear.
            return tile != null && tile.TerrainType == TerrainType.Sea && MapManager.IsClear(tile);
        }
        
        public static bool Sea(this Tile tile) {
            return tile != null && tile.TerrainType == TerrainType.Sea;
        }

        public static bool CanStep(this Tile tile) {
            return tile != null && MapManager.CanStep(tile);
        }

        /// <summary>
        /// InRadius and CanXRayAttack go through Context.Instance, so they answer for the most
        /// recently constructed context. Neither checks for null tiles.
        /// </summary>
        public static bool InRadius(this Tile tile, Tile target, int radius) {
            return Context.Instance.PathFinder.IsWithinRadiusLinear(tile, target, radius);
        }

        public static bool CanXRayAttack(this Tile tile, Tile target, int radius) {
            return Context.Instance.PathFinder.CanXRayAttack(tile.X, tile.Y, target.X, target.Y, radius);
        }
    }
}
