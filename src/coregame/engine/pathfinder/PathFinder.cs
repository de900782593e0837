/*
 * Distance, radius and screen-window tests on the tile grid, plus wave-based searches for tiles
 * from which a target can be attacked. The context supplies the board size and tile lookup; grid
 * cells are indexed as x + y * width in the wave arrays. Circle and napalm queries first collect
 * the bounding square through GetTilesInSquare, then filter by squared distance. The attack-spot
 * searches run one wave over the whole board per call, seeded by CanXRayAttack and the caller's
 * move predicate, then read the distance at or next to the start tile.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using coregame.engine.ctx;
using coregame.engine.pathfinder.alg;
using coregame.engine.tile;
using utils.lang;
using coregame.model.tile;

#pragma warning disable 659

namespace coregame.engine.pathfinder
{
    public class PathFinder
    {
        /// <summary>
        /// Board context used for width, height, PvP mode and tile lookup; every board-aware method
        /// reads it.
        /// </summary>
        private readonly Context _ctx;

        public PathFinder([NotNull] Context ctx)
        {
            _ctx = ctx;
        }

        /// <summary>
        /// Euclidean distance; for tiles at (0,0) and (3,4) it returns 5.0.
        /// </summary>
        public Double GetLinearDistance([NotNull] Tile from, [NotNull] Tile to)
        {
            var dx = from.X - to.X;
            var dy = from.Y - to.Y;
            return Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>
        /// Squared distance kept in integers so radius checks avoid square roots; (0,0) to (3,4)
        /// gives 25.
        /// </summary>
        public int GetSquaredDistance([NotNull] Tile from, [NotNull] Tile to)
        {
            var dx = from.X - to.X;
            var dy = from.Y - to.Y;
            return dx * dx + dy * dy;
        }

        /// <summary>
        /// Inclusive circle test on squared values: with radius 2, an offset of (2,0) passes (4
        /// &lt;= 4) and (2,1) fails (5 &gt; 4).
        /// </summary>
        public bool IsWithinRadiusLinear(int x0, int y0, int x1, int y1, int radius)
        {
            var dx = x1 - x0;
            var dy = y1 - y0;
            return dx * dx + dy * dy <= radius * radius;
        }

        public bool IsWithinRadiusLinear([NotNull] Tile from, [NotNull] Tile to, int radius)
        {
            return radius * radius >= GetSquaredDistance(from, to);
        }

        /// <summary>
        /// Tests whether the target lies in a 5-by-7 tile window around the hero, with the window
        /// shifted inward near board edges.
        /// </summary>
        public bool IsInsideScreenArea([NotNull] Tile hero, [NotNull] Tile target)
        {
            // The centre is clamped to [2, Width-3] so the five columns stay on the board; with
            // Width 10 and hero X 0 the centre becomes 2 and visible columns are 0..4.
            var screenCenterX = hero.X;
            if (screenCenterX < 2)
            {
                screenCenterX = 2;
            }

            if (screenCenterX > _ctx.Width - 3)
            {
                screenCenterX = _ctx.Width - 3;
            }

            // Rows are clamped to [3, Height-4] so the seven rows fit; with Height 12 and hero Y
            // 11 the centre becomes 8 and rows 5..11 count.
            var screenCenterY = hero.Y;
            if (screenCenterY < 3)
            {
                screenCenterY = 3;
            }

            if (screenCenterY > _ctx.Height - 4)
            {
                screenCenterY = _ctx.Height - 4;
            }

            var dx = target.X - screenCenterX;
            var dy = target.Y - screenCenterY;

            return dx <= 2 && dx >= -2
                           && dy <= 3 &&
                           dy >= -3;
        }

        /// <summary>
        /// Tiles whose centre lies within the inclusive circle, drawn from the clipped bounding
        /// square; radius 2 keeps (1,1) at d=2 and drops (2,1) at d=5.
        /// </summary>
        [NotNull]
        public IEnumerable<Tile> GetTilesInRadius([NotNull] Tile from, int radius)
        {
            var sr = radius * radius;
            foreach (var tile in GetTilesInSquare(from, radius))
            {
                var d = ((from.X - tile.X) * (from.X - tile.X)) + ((from.Y - tile.Y) * (from.Y - tile.Y));
                if (d <= sr)
                {
                    yield return tile;
                }
            }
        }

        [NotNull]
        public IEnumerable<Tile> GetTilesForNapalm([NotNull] Tile from, double radius)
        {
            // The small epsilon lets squared distances that equal a fractional radius squared
            // still pass; radius 1.5 gives 2.2501, so the diagonal neighbour at d=2 is kept and
            // (2,0) at d=4 is not.
            var r2 = radius * radius + 0.0001;
            // The square half-width is the radius plus one, truncated, so 1.5 scans a 5-by-5 block
            // before the circle filter.
            foreach (var tile in GetTilesInSquare(from, (int)(radius + 1)))
            {
                var d = ((from.X - tile.X) * (from.X - tile.X)) + ((from.Y - tile.Y) * (from.Y - tile.Y));
                if (d > r2)
                {
                    continue;
                }
                // The origin tile is skipped, so only surrounding tiles are returned.
                if (from == tile)
                {
                    continue;
                }

                // Each remaining tile must also pass the napalm line check against walls from the
                // origin.
                if (!XRay.CanNapalm(from.X, from.Y, tile.X, tile.Y, IsWall))
                {
                    continue;
                }
                yield return tile;
            }
        }

        /// <summary>
        /// Returns the wave distance from location to the nearest tile that can attack the target;
        /// the code treats negative entries as unreachable.
        /// </summary>
        public int DistToAttackSpot([NotNull] Tile location, [NotNull] Tile targetLocation, int attackRadius,
            [NotNull] Func<Tile, bool> isValidMove)
        {
            var width = _ctx.Width;
            var height = _ctx.Height;
            // The first predicate marks cells that can attack the target and are valid moves; the
            // second marks cells as blocked wherever isValidMove fails.
            var dist = Wave.GenerateMultyWave(width, height, (x, y) =>
            {
                return CanXRayAttack(x, y, targetLocation.X, targetLocation.Y, attackRadius)
                       && isValidMove(_ctx.GetTileOrNullAt(x, y));
            }, (x, y) => { return !isValidMove(_ctx.GetTileOrNullAt(x, y)); });
            // Row-major index into the wave array, matching how neighbours are addressed below.
            var res = dist[location.X + location.Y * width];
            return res;
        }

        /// <summary>
        /// Picks which of location and its four neighbours has the smallest non-negative wave
        /// distance, preferring earlier checks on ties, so a caller can take one step toward an
        /// attack spot.
        /// </summary>
        public Tile FindNearestAttackSpot([NotNull] Tile location, [NotNull] Tile targetLocation, int attackRadius,
            [NotNull] Func<Tile, bool> isValidMove)
        {
            var width = _ctx.Width;
            var height = _ctx.Height;
            var dist = Wave.GenerateMultyWave(width, height, (x, y) =>
            {
                return CanXRayAttack(x, y, targetLocation.X, targetLocation.Y, attackRadius)
                       && isValidMove(_ctx.GetTileOrNullAt(x, y));
            }, (x, y) => { return !isValidMove(_ctx.GetTileOrNullAt(x, y)); });
            // A negative distance here lets any reachable neighbour replace the current tile.
            var myDist = dist[location.X + location.Y * width];
            var myTile = location;
            // Each neighbour is read only if the move predicate accepts it; offsets -1, +1, -width
            // and +width are left, right, up and down in the row-major array.
            if (isValidMove(location.LeftTile))
            {
                var leftDist = dist[location.X + location.Y * width - 1];
                if (leftDist >= 0)
                {
                    if (myDist < 0 || leftDist < myDist)
                    {
                        myDist = leftDist;
                        myTile = location.LeftTile;
                    }
                }
            }

            if (isValidMove(location.RightTile))
            {
                var rightDist = dist[location.X + location.Y * width + 1];
                if (rightDist >= 0)
                {
                    if (myDist < 0 || rightDist < myDist)
                    {
                        myDist = rightDist;
                        myTile = location.RightTile;
                    }
                }
            }

            if (isValidMove(location.UpTile))
            {
                var upDist = dist[location.X + location.Y * width - width];
                if (upDist >= 0)
                {
                    if (myDist < 0 || upDist < myDist)
                    {
                        myDist = upDist;
                        myTile = location.UpTile;
                    }
                }
            }

            if (isValidMove(location.DownTile))
            {
                var downDist = dist[location.X + location.Y * width + width];
                if (downDist >= 0)
                {
                    if (myDist < 0 || downDist < myDist)
                    {
                        myTile = location.DownTile;
                    }
                }
            }

            return myTile;
        }

        /// <summary>
        /// Wall test used as the obstacle callback for both ray checks.
        /// </summary>
        private bool IsWall(int x, int y)
        {
            return _ctx.GetTileOrNullAt(x, y).TerrainType == TerrainType.Wall;
        }

        /// <summary>
        /// In PvP only range matters; otherwise the ray from (x0,y0) to (x1,y1) must also pass the
        /// wall test.
        /// </summary>
        public bool CanXRayAttack(int x0, int y0, int x1, int y1, int radius)
        {
            return IsWithinRadiusLinear(x0, y0, x1, y1, radius) &&
                   (_ctx.IsPvp || XRay.CanRayAttack(x0, y0, x1, y1, IsWall));
        }

        /// <summary>
        /// Yields the board tiles in the (2r+1)-square around from, clipped to the board, column by
        /// column: x in the outer loop, y in the inner.
        /// </summary>
        [NotNull]
        public IEnumerable<Tile> GetTilesInSquare([NotNull] Tile from, int radius)
        {
            var srcX = from.X;
            var srcY = from.Y;

            // Off-board columns and rows are skipped rather than clamped, so squares at edges
            // contain fewer tiles.
            for (var x = srcX - radius; x <= srcX + radius; x++)
            {
                if (x < 0 || x >= _ctx.Width)
                {
                    continue;
                }

                for (var y = srcY - radius; y <= srcY + radius; y++)
                {
                    if (y < 0 || y >= _ctx.Height)
                    {
                        continue;
                    }
                    yield return _ctx.GetTileOrNullAt(x, y);
                }
            }
        }
    }
}
