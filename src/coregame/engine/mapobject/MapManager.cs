/*
 * Wraps one MapDb and exposes it through static methods that go through the most recently
 * constructed instance. Constructing a new manager therefore redirects every static call. Add and
 * Remove register objects and mirror each object's Steppable and CurTeam into MapDb's lock
 * counters and team storages. The values last applied are cached in the object's _mOn, _mLock and
 * _mTeam fields. UpdateFlags must run again after Steppable or CurTeam changes, so that the
 * counters stay in step.
 */
using System;
using coregame.engine.clinq;
using coregame.engine.tile;
using utils.lang;

namespace coregame.engine.mapobject
{
    public class MapManager
    {
        private static MapManager _instance;
        private MapDb _mapDb;
        private Tile[] _tiles;

        public MapManager(int w, int h)
        {
            _mapDb = new MapDb(w, h);
            _tiles = new Tile[w * h];
            _instance = this;
        }

        public void SetTile(Tile tile, int id)
        {
            _tiles[id] = tile;
            _mapDb.SetTile(id, tile);
        }
        
        public void SetTileWall(int tileId)
        {
            _mapDb.SetTileWall(tileId, true);
        }

        public void RemoveTileWall(int tileId)
        {
            _mapDb.SetTileWall(tileId, false);
        }

        public void Add(MapObject obj, int tileId)
        {
            // Adding an object that is already on the map throws; _mOn marks membership.
            if (obj._mOn) throw new InvalidOperationException();
            obj._mOn = true;
            _mapDb.Put(obj, tileId);
            // Applies the new object's lock and team. The lock is charged to obj.Location's tile,
            // so Location should already be tileId.
            UpdateFlags(obj);
        }

        public void Remove(MapObject obj)
        {
            if (!obj._mOn) throw new InvalidOperationException();
            _mapDb.Drop(obj);
            Clear(obj);
        }

        /// <summary>
        /// Applies only what changed since the last call. For example, an object turning
        /// non-steppable adds one lock to its tile, and a team change from 1 to 2 moves it from
        /// _storage1 to _storage2. Team 0 means no storage, and objects not on the map are ignored.
        /// </summary>
        public static void UpdateFlags(MapObject obj)
        {
            if (obj._mOn)
            {
                var lockOld = obj._mLock;
                obj._mLock = !obj.Steppable;
                if (lockOld != obj._mLock)
                    _instance._mapDb.TileStepCnt(obj.Location.TileId, lockOld ? -1 : +1);

                var oldTeam = obj._mTeam;
                obj._mTeam = obj.CurTeam;
                if (oldTeam != obj._mTeam)
                {
                    if (oldTeam != 0) _instance._mapDb.StorageRemove(obj, oldTeam);
                    if (obj._mTeam != 0) _instance._mapDb.StorageAdd(obj, obj._mTeam);
                }
            }
        }

        /// <summary>
        /// Undoes whatever UpdateFlags applied and resets the cached fields, so a later Add starts
        /// from a steppable, teamless state.
        /// </summary>
        private void Clear(MapObject obj)
        {
            obj._mOn = false;
            if (obj._mLock) _mapDb.TileStepCnt(obj.Location.TileId, -1);
            obj._mLock = false;
            if (obj._mTeam != 0) _mapDb.StorageRemove(obj, obj._mTeam);
            obj._mTeam = 0;
        }

        public static bool CanStep(Tile tile)
        {
            return _instance._mapDb.CanStep(tile.TileId);
        }

        public static bool IsClear(Tile tile)
        {
            return _instance._mapDb.IsClear(tile.TileId);
        }
        
        public static void Query<T>(CQuery<T> query, Predicate<T> rowHandler) where T : MapObject
        {
            _instance._mapDb.Query(query, rowHandler);
        }

        public static void QueryTiles<T>(CQuery<T> query, Action<Tile> handler) where T : MapObject
        {
            _instance._mapDb.QueryTiles(query, handler);
        }
        
        public static Pair<T, Tile> ClosestAttackable<T>(CQuery<T> query, Tile src, int radius, Func<T, int> extraMaxBy = null) where T : MapObject
        {
            return _instance._mapDb.ClosestAttackable( query, src, radius, extraMaxBy);
        }
    }
}
