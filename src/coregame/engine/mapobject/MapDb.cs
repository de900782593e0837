/*
 * Keeps a flat w-by-h grid of map objects, indexed as x + y * w. For each tile it holds the
 * objects on it, a count of locks and a wall flag; it also keeps a per-type object cache and two
 * team storages. Put and Drop keep the tile lists and the type cache in step. Lock counts and team
 * storages are changed separately, through TileStepCnt, SetTileWall and the Storage methods. Query
 * and QueryTiles walk objects or tiles in a circle, square or line-of-sight area around an origin.
 * ClosestAttackable runs a breadth-first wave over reusable scratch arrays to find the target a
 * source tile can reach a firing position for first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using coregame.engine.clinq;
using coregame.engine.ctx;
using coregame.engine.tile;
using coregame.engine.pathfinder.alg;
using utils.lang;

namespace coregame.engine.mapobject
{
    public class MapDb
    {
        private readonly int _w;
        private readonly int _h;
        private readonly int _size;
        /// <summary>
        /// Objects on each tile, indexed x + y * _w. The constructor creates a list for every tile,
        /// so a lookup never meets null.
        /// </summary>
        private readonly List<MapObject>[] _map;
        /// <summary>
        /// Filled by SetTile. An entry stays null until it is set, so QueryTiles can pass null to
        /// its handler for an unset tile.
        /// </summary>
        private readonly Tile[] _tiles;
        /// <summary>
        /// Counts what blocks each tile: walls plus non-steppable objects. A tile is walkable only
        /// while its count is 0.
        /// </summary>
        private readonly int[] _locks;
        /// <summary>
        /// Plain wall flag per tile, read by the line-of-sight lambdas. It is not a count, unlike
        /// _locks.
        /// </summary>
        private readonly bool[] _walls;
        /// <summary>
        /// Neighbour index of each tile in the order left, up, right, down, or -1 where the
        /// neighbour would lie past the border.
        /// </summary>
        private readonly int[,] _nav;
        /// <summary>
        /// Scratch arrays for ClosestAttackable, sized to the grid and reused across calls: visited
        /// marks, the target each queued tile came from, and the queue itself. A tile is marked
        /// before it is queued, so no more than _size entries are ever queued.
        /// </summary>
        private readonly int[] _wave;
        private readonly object[] _waveTgts;
        private readonly int[] _q;
        /// <summary>
        /// Objects grouped by type, used by queries without an origin. A type's list is created on
        /// its first Put and is kept even when it becomes empty.
        /// </summary>
        private readonly Dictionary<MapObjectType, List<MapObject>> _cacheByType = new Dictionary<MapObjectType, List<MapObject>>();
        /// <summary>
        /// Team storages chosen by storageId: 1 picks _storage1, and any other id picks _storage2.
        /// </summary>
        private readonly List<MapObject> _storage1 = new List<MapObject>();
        private readonly List<MapObject> _storage2 = new List<MapObject>();

        public MapDb(int w, int h)
        {
            _w = w;
            _h = h;
            var sz = w * h;
            _size = sz;
            _map = new List<MapObject>[sz];
            for (int i = 0; i < sz; i++)
                _map[i] = new List<MapObject>();
            _locks = new int[sz];
            _walls = new bool[sz];
            _wave = new int[sz];
            _waveTgts = new object[sz];
            _q = new int[sz];
            _nav = new int[sz, 4];
            for (int x = 0; x < w; x++)
            {
                for (int y = 0; y < h; y++)
                {
                    // Example with w = 4: tile (0,1) has idx 4; its left neighbour is -1 (border),
                    // up is 0, right is 5 and down is 8.
                    var idx = x + y * w;
                    _nav[idx, 0] = x == 0 ? -1 : idx - 1;
                    _nav[idx, 1] = y == 0 ? -1 : idx - w;
                    _nav[idx, 2] = x == w - 1 ? -1 : idx + 1;
                    _nav[idx, 3] = y == h - 1 ? -1 : idx + w;
                }
            }

            _tiles = new Tile[sz];
        }

        public void SetTile(int ix, Tile tile)
        {
            _tiles[ix] = tile;
        }

        /// <summary>
        /// Adds or removes one lock on the tile along with setting the wall flag. A wall therefore
        /// stacks with object locks in _locks, and CanStep stays false until every lock is
        /// released.
        /// </summary>
        public void SetTileWall(int id, bool wall)
        {
            if (wall)
                _locks[id]++;
            else
                _locks[id]--;
            _walls[id] = wall;
        }

        /// <summary>
        /// Registers the object on tileId and in its type list. Drop later finds the tile through
        /// obj.Location.TileId, so Location has to name this same tile for the removal to hit the
        /// right list.
        /// </summary>
        public void Put(MapObject obj, int tileId)
        {
            var moType = obj.GetMapObjectType();
            if (!_cacheByType.ContainsKey(moType))
                _cacheByType[moType] = new List<MapObject>();
            _cacheByType[moType].Add(obj);
            _map[tileId].Add(obj);
        }

        public void Drop(MapObject obj)
        {
            _map[obj.Location.TileId].Remove(obj);
            _cacheByType[obj.GetMapObjectType()].Remove(obj);
        }

        /// <summary>
        /// MapManager.UpdateFlags passes +1 when an object becomes non-steppable and -1 when it
        /// becomes steppable again.
        /// </summary>
        public void TileStepCnt(int tileId, int delta)
        {
            _locks[tileId] += delta;
        }

        public void StorageAdd(MapObject obj, int storageId)
        {
            (storageId == 1 ? _storage1 : _storage2).Add(obj);
        }

        public void StorageRemove(MapObject obj, int storageId)
        {
            (storageId == 1 ? _storage1 : _storage2).Remove(obj);
        }

        public bool CanStep(int tileId)
        {
            return _locks[tileId] == 0;
        }

        /// <summary>
        /// Any object, steppable or not, makes a tile not clear.
        /// </summary>
        public bool IsClear(int tileId)
        {
            return _map[tileId].Count == 0;
        }

        /// <summary>
        /// Calls handler for each tile in the query's area. _origin must be set, or
        /// InvalidOperationException is thrown.
        /// </summary>
        public void QueryTiles<T>(CQuery<T> query, Action<Tile> handler) where T : MapObject
        {
            if (query._origin == null)
                throw new InvalidOperationException();

            // A single-cell shape or a radius of 0 yields only the origin tile.
            if (query._shape == CQuery<T>.AreaType.SingleCell || query._radius == 0)
            {
                handler(query._origin);
                return;
            }

            // Walls limit XRay areas only outside PvP; in PvP the ray test is skipped.
            var safe = !Context.Instance.IsPvp;
            var ox = query._origin.X;
            var oy = query._origin.Y;
            // Bounding box clamped to the grid. For example, origin (1,1) with radius 2 on a 10x10
            // map gives x and y from 0 to 3.
            var x0 = ox - query._radius;
            if (x0 < 0) x0 = 0;
            var x1 = ox + query._radius;
            if (x1 >= _w) x1 = _w - 1;
            var y0 = oy - query._radius;
            if (y0 < 0) y0 = 0;
            var y1 = oy + query._radius;
            if (y1 >= _h) y1 = _h - 1;
            var shape = query._shape;
            var sqrR = query._radius * query._radius;
            for (var x = x0; x <= x1; x++)
            {
                for (var y = y0; y <= y1; y++)
                {
                    // Square keeps the whole box. Other shapes drop tiles beyond the radius by
                    // squared distance: with radius 2, corner (3,3) from (1,1) has distance² 8 > 4
                    // and is skipped.
                    if (shape != CQuery<T>.AreaType.Square && ((ox - x) * (ox - x) + (oy - y) * (oy - y) > sqrR)) continue;
                    // XRay also needs a wall-free line from the origin to the tile.
                    if (shape == CQuery<T>.AreaType.XRay && safe && !XRay.CanRayAttack(ox, oy, x, y, (cx, cy) => _walls[cx + cy * _w])) continue;
                    handler(_tiles[x + y * _w]);
                }
            }
        }

        /// <summary>
        /// Finds which target a unit on src can get in range of soonest, and the tile it should
        /// step to first. Every tile within radius of a target (and in line of sight outside PvP)
        /// seeds a wave, which spreads over walkable tiles until it touches src. The result is
        /// (target, src) when src is already in range, (target, first step) otherwise, or (null,
        /// null) when no seed reaches src.
        /// </summary>
        public Pair<T, Tile> ClosestAttackable<T>(CQuery<T> query, Tile src, int radius, Func<T, int> extraMaxBy = null) where T : MapObject
        {
            var pairs = query.ToList();
            // A tile keeps the first target that marks it, so sorting by extraMaxBy descending
            // lets higher-scored targets claim shared tiles first.
            if (extraMaxBy != null)
                pairs = pairs.OrderByDescending(extraMaxBy).ToList();
            var safe = !Context.Instance.IsPvp;
            // Resets the shared scratch state so that marks from an earlier call cannot block this
            // one.
            Array.Clear(_wave, 0, _size);
            Array.Clear(_waveTgts, 0, _size);
            var lo = 0;
            var hi = 0;
            var sqrR = radius * radius;
            var srcId = src.TileId;
            for (var i = 0; i < pairs.Count; i++)
            {
                var p_src = pairs[i].Location;
                var p_idx = p_src.TileId;
                var px = p_src.X;
                var py = p_src.Y;
                var x0 = px - radius;
                if (x0 < 0) x0 = 0;
                var x1 = px + radius;
                if (x1 >= _w) x1 = _w - 1;
                var y0 = py - radius;
                if (y0 < 0) y0 = 0;
                var y1 = py + radius;
                if (y1 >= _h) y1 = _h - 1;
                for (var x = x0; x <= x1; x++)
                {
                    for (var y = y0; y <= y1; y++)
                    {
                        var idx = x + y * _w;
                        // A tile already claimed by an earlier target is not reassigned.
                        if (_wave[idx] == 1) continue;
                        var r = (px - x) * (px - x) + (py - y) * (py - y);
                        if (r > sqrR) continue;
                        if (safe && !XRay.CanRayAttack(px, py, x, y, (cx, cy) => _walls[cx + cy * _w])) continue;
                        // src is already in range of this target, so no move is needed.
                        if (idx == srcId) return new Pair<T, Tile>(pairs[i], src);
                        _wave[idx] = 1;
                        // Only walkable tiles carry the wave. The target's own tile is the
                        // exception and is admitted even when locked, so the wave can start from
                        // under the target.
                        if (_locks[idx] == 0 || idx == p_idx)
                        {
                            _q[hi++] = idx;
                            _waveTgts[idx] = pairs[i];
                        }
                    }
                }
            }

            var wave = _wave;
            var tiles = _tiles;
            var nav = _nav;
            // Breadth-first spread. lo and hi are the head and tail of the queue inside _q, and
            // each queued tile passes its target on to its neighbours.
            while (hi > lo)
            {
                var cur = _q[lo++];
                for (var i = 0; i < 4; i++)
                {
                    var next = nav[cur, i];
                    if (next == -1) continue;
                    if (wave[next] == 1) continue;
                    // Reaching src from cur means cur is src's first step on a shortest path to a
                    // seed tile. src matches here even when it is locked, because this test comes
                    // before the lock test.
                    if (next == srcId) return new Pair<T, Tile>((T) _waveTgts[cur], tiles[cur]);
                    wave[next] = 1;
                    // Locked tiles are marked visited but not queued, so the wave flows around
                    // them.
                    if (_locks[next] == 0)
                    {
                        _q[hi++] = next;
                        _waveTgts[next] = _waveTgts[cur];
                    }
                }
            }

            return new Pair<T, Tile>(null, null);
        }

        /// <summary>
        /// Chebyshev test: both axis distances are at most r.
        /// </summary>
        private bool InSquare(int x0, int y0, int x1, int y1, int r)
        {
            var dx = x0 > x1 ? x0 - x1 : x1 - x0;
            var dy = y0 > y1 ? y0 - y1 : y1 - y0;
            return dx <= r && dy <= r;
        }

        /// <summary>
        /// Inclusive Euclidean test on squared distances.
        /// </summary>
        private bool InRadius(int x0, int y0, int x1, int y1, int r)
        {
            var dx = x0 > x1 ? x0 - x1 : x1 - x0;
            var dy = y0 > y1 ? y0 - y1 : y1 - y0;
            return dx * dx + dy * dy <= r * r;
        }

        /// <summary>
        /// Circle test plus CanNapalm, which also fails where the line slips diagonally between two
        /// walls meeting at a corner.
        /// </summary>
        private bool InNapalm(int x0, int y0, int x1, int y1, int r)
        {
            var dx = x0 > x1 ? x0 - x1 : x1 - x0;
            var dy = y0 > y1 ? y0 - y1 : y1 - y0;
            return dx * dx + dy * dy <= r * r && XRay.CanNapalm(x0, y0, x1, y1, (cx, cy) => _walls[cx + cy * _w]);
        }

        /// <summary>
        /// Area test used for storage queries. Unlike QueryTiles, it applies the XRay wall check in
        /// PvP too, and an unknown shape throws.
        /// </summary>
        private bool InArea(int x0, int y0, int x1, int y1, int r, int shape)
        {
            if (shape == CQuery<MapObject>.AreaType.SingleCell) return x0 == x1 && y0 == y1;
            if (shape == CQuery<MapObject>.AreaType.Circle) return InRadius(x0, y0, x1, y1, r);
            if (shape == CQuery<MapObject>.AreaType.Square) return InSquare(x0, y0, x1, y1, r);
            if (shape == CQuery<MapObject>.AreaType.XRay) return InNapalm(x0, y0, x1, y1, r);
            
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Feeds matching objects to rowHandler, which returns true to stop. The source is chosen
        /// in this order: a team storage when _flagFilter &gt; 0, else the tiles around _origin,
        /// else the type cache for _moFilter, else every cached type.
        /// </summary>
        public void Query<T>(CQuery<T> query, Predicate<T> rowHandler) where T : MapObject
        {
            // Folds the query's own predicate in, so an object that fails it is skipped and never
            // stops the scan.
            var row = query._predicate == null ? rowHandler : (obj => query._predicate(obj) && rowHandler(obj));
            if (query._flagFilter > 0)
            {
                // Flag 1 reads _storage1; every other positive flag reads _storage2.
                var storage = query._flagFilter == 1 ? _storage1 : _storage2;
                if (query._origin == null)
                    for (var i = 0; i < storage.Count; i++)
                    {
                        var cur = storage[i];
                        if (query._moFilter != null && !query._moFilter.Contains(cur.GetMapObjectType())) continue;
                        // The cast assumes each visited object is a T; otherwise it throws
                        // InvalidCastException.
                        if (row((T) cur)) break;
                    }
                else
                    for (var i = 0; i < storage.Count; i++)
                    {
                        var cur = storage[i];
                        // Storage lists are not spatial, so each object's position is tested
                        // against the area directly.
                        if (!InArea(cur.Location.X, cur.Location.Y, query._origin.X, query._origin.Y, query._radius, query._shape)) continue;
                        if (query._moFilter != null && !query._moFilter.Contains(cur.GetMapObjectType())) continue;
                        if (row((T) cur)) break;
                    }
            }
            else if (query._origin != null)
            {
                if (query._shape == CQuery<T>.AreaType.SingleCell || query._radius == 0)
                {
                    var list = _map[query._origin.TileId];
                    for (var i = 0; i < list.Count; i++)
                    {
                        var cur = list[i];
                        if (query._moFilter != null && !query._moFilter.Contains(cur.GetMapObjectType())) continue;
                        if (row((T) cur)) break;
                    }
                }
                else
                {
                    var safe = !Context.Instance.IsPvp;
                    var ox = query._origin.X;
                    var oy = query._origin.Y;
                    var x0 = ox - query._radius;
                    if (x0 < 0) x0 = 0;
                    var x1 = ox + query._radius;
                    if (x1 >= _w) x1 = _w - 1;
                    var y0 = oy - query._radius;
                    if (y0 < 0) y0 = 0;
                    var y1 = oy + query._radius;
                    if (y1 >= _h) y1 = _h - 1;
                    var shape = query._shape;
                    var sqrR = query._radius * query._radius;
                    for (var x = x0; x <= x1; x++)
                    {
                        for (var y = y0; y <= y1; y++)
                        {
                            if (shape != CQuery<T>.AreaType.Square && ((ox - x) * (ox - x) + (oy - y) * (oy - y) > sqrR)) continue;
                            if (shape == CQuery<T>.AreaType.XRay && safe && !XRay.CanRayAttack(ox, oy, x, y, (cx, cy) => _walls[cx + cy * _w])) continue;
                            var list = _map[x + y * _w];
                            for (var i = 0; i < list.Count; i++)
                            {
                                var cur = list[i];
                                if (query._moFilter != null && !query._moFilter.Contains(cur.GetMapObjectType())) continue;
                                // A true result ends only this tile's list; the scan goes on with
                                // the next tile.
                                if (row((T) cur)) break;
                            }
                        }
                    }
                }
            }
            else if (query._moFilter != null)
            {
                foreach (var t in query._moFilter)
                {
                    if (!_cacheByType.ContainsKey(t)) continue;
                    var pairs = _cacheByType[t];
                    for (var i = 0; i < pairs.Count; i++)
                    {
                        var cur = pairs[i];
                        // A true result ends only this type's list; the next type in _moFilter is
                        // still scanned.
                        if (row((T) cur)) break;
                    }
                }
            }
            else
            {
                // With no flag, origin or type filter, every registered object is visited, type by
                // type.
                foreach (var pairs in _cacheByType.Values)
                {
                    for (var i = 0; i < pairs.Count; i++)
                    {
                        var cur = pairs[i];
                        if (row((T) cur)) break;
                    }
                }
            }
        }
    }
}
