/*
 * Holds one board cell: its grid position, terrain, fog state, four neighbour links and a set of
 * highlight requests. The constructor registers the cell with the MapManager and marks walls
 * there. Placing and removing objects is also handed to that manager. Neighbours are linked in a
 * second pass, once a Context can look up every cell. Changes that need drawing return a Chainable
 * from the renderer or Q for the caller to queue.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using coregame.engine.clinq;
using coregame.engine.ctx;
using coregame.engine.ext;
using coregame.engine.mapobject;
using coregame.model;
using coregame.model.tile;
using coregame.pvp.fmod;
using JetBrains.Annotations;
using utils.lang;

namespace coregame.engine.tile
{
    public class Tile : Identifiable
    {
        [CanBeNull] public Tile UpTile { get; private set; }
        [CanBeNull] public Tile RightTile { get; private set; }
        [CanBeNull] public Tile DownTile { get; private set; }
        [CanBeNull] public Tile LeftTile { get; private set; }

        public string AssetKeyBase;
        public readonly string AssetKeyFog;
        public TerrainType TerrainType;

        public readonly int X;
        public readonly int Y;
        public readonly int TileId; // [0 .. w*h)
        public int Highlight;

        public bool FogOfWar { get; private set; }

        private readonly MapManager _mapManager;

        private List<Pair<int, int>> _highlights = new List<Pair<int, int>>();

        public Tile(int x, int y, int tileId, TileInfo info, MapManager mapManager)
        {
            X = x;
            Y = y;
            TileId = tileId;
            AssetKeyBase = info.AssetKeyBase;
            AssetKeyFog = info.AssetKeyFog;
            TerrainType = info.TerrainType;
            FogOfWar = true;

            _mapManager = mapManager;
            _mapManager.SetTile(this, tileId);
            if (TerrainType == TerrainType.Wall)
            {
                _mapManager.SetTileWall(TileId);
            }
        }

        /// <summary>
        /// Call once after every tile exists. A second call throws if any neighbour was found, and
        /// cells on the board edge get null links. Up means Y - 1.
        /// </summary>
        public void InitializeNeighbours([NotNull] Context ctx)
        {
            if (UpTile != null || RightTile != null || DownTile != null || LeftTile != null)
            {
                throw new InvalidOperationException("Tile neighbours are already initialized");
            }
            UpTile = ctx.GetTileOrNullAt(X, Y - 1);
            RightTile = ctx.GetTileOrNullAt(X + 1, Y);
            DownTile = ctx.GetTileOrNullAt(X, Y + 1);
            LeftTile = ctx.GetTileOrNullAt(X - 1, Y);
        }

        public Chainable RemoveFog()
        {
            // Only the first call records the achievement and returns a fog-removal chain; later
            // calls return Q.Null.
            if (FogOfWar)
            {
                FogOfWar = false;
                Context.Instance.StatisticsManager.AddAchivement("remove_fog");
                return Q.RemoveFog(this);
            }
            return Q.Null;
        }

        public Chainable RemoveWall(string @base, Context ctx)
        {
            // Turns the cell into sea and clears its wall flag in the MapManager before its base
            // is redrawn.
            AssetKeyBase = @base;
            TerrainType = TerrainType.Sea;
            _mapManager.RemoveTileWall(TileId);
            return ctx.Renderer.UpdateTileBase(this);
        }

        /// <summary>
        /// Keeps one value per id and shows the largest; a value of 0 or less withdraws that id.
        /// Example: with 2 under id a and 5 under id b, setting b to 0 removes b, the maximum drops
        /// to 2 and the renderer is told.
        /// </summary>
        public Chainable SetHighlight(int value, int id, Context ctx)
        {
            var found = false;
            for (var i = 0; i < _highlights.Count; i++)
            {
                if (_highlights[i].Second == id)
                {
                    if (value > 0)
                    {
                        _highlights[i] = new Pair<int, int>(value, id);
                    }
                    else
                    {
                        _highlights.RemoveAt(i);
                    }
                    found = true;
                    break;
                }
            }
            if (!found && value > 0)
            {
                _highlights.Add(new Pair<int, int>(value, id));
            }

            var max = _highlights.Count == 0
                ? 0
                : _highlights.Select(h => h.First).Max();

            // Only a change in the shown maximum triggers a redraw; otherwise an empty chain is
            // returned.
            if (Highlight != max)
            {
                Highlight = max;
                return ctx.Renderer.SetTileHighlight(max, this);
            }

            return ctx.Renderer.Empty();
        }

        public void AddObject(MapObject mapObject)
        {
            _mapManager.Add(mapObject, TileId);
        }

        public void RemoveObject(MapObject mapObject)
        {
            _mapManager.Remove(mapObject);
        }

        public CQuery<MapObject> Qu => new CQuery<MapObject>(this);
    }
}
