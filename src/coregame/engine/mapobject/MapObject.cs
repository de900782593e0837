/*
 * Base for every object placed on the map. It holds the object's type id, mods, walkability and
 * team, plus the fields MapManager uses to remember the lock and team it last applied. Subclasses
 * supply a turn action and their MapObjectType. Location changes only through MoveToLocation,
 * which unlinks the object from its old tile before linking it to the new one. The static FromJson
 * factories build the concrete subclass named by the prototype's type string, optionally looking
 * the prototype up in a ProtoPool first.
 */
using System;
using JetBrains.Annotations;
using coregame.engine.ctx;
using coregame.engine.mapobject.impl;
using coregame.engine.mapobject.mod;
using coregame.engine.mapobject.pool;
using coregame.engine.tile;
using coregame.model;
using utils.SimpleJSON;

namespace coregame.engine.mapobject
{
    public abstract class MapObject : Identifiable
    {
        public Mods Mods = new Mods();
        public readonly int TypeId;
        public bool Steppable;
        public int CurTeam;
        /// <summary>
        /// Bookkeeping owned by MapManager: whether the object is registered, whether its lock is
        /// counted, and which team storage holds it (0 for none).
        /// </summary>
        public bool _mOn;
        public bool _mLock;
        public int _mTeam;
        public abstract Chainable Turn(Context ctx);
        public abstract MapObjectType GetMapObjectType();

        protected MapObject([CanBeNull] JSONNode config, JSONNode proto) : base(config)
        {
            TypeId = proto["prototypeId"].AsInt;
            Steppable = true;
        }

        protected MapObject(int typeId)
        {
            TypeId = typeId;
            Steppable = true;
        }

        protected MapObject()
        {
            Steppable = true;
        }
        
        public Tile Location { get; private set; }

        public void MoveToLocation(Tile destination)
        {
            if (Location != null)
                Location.RemoveObject(this);
            Location = destination;
            destination.AddObject(this);
        }

        public Chainable Show(Context ctx)
        {
            return ctx.Renderer.ShowMapObject(this);
        }
        
        public Chainable Hide(Context ctx)
        {
            return ctx.Renderer.HideMapObject(this);
        }

        public static MapObject FromJson(JSONNode config, ProtoPool protoPool)
        {
            // The config's prototypeId selects the prototype from the pool; the config itself is
            // passed on as the instance data.
            return FromJson(protoPool[config["prototypeId"].AsInt], config);
        }

        public static MapObject FromJson(JSONNode proto, [CanBeNull] JSONNode config = null)
        {
            var type = proto["type"].Value;
            switch (type)
            {
                case "hero": return new Hero(config, proto);
                case "monster": return new Monster(config, proto);
                case "boss": return new Boss(config, proto);
                case "trap": return new Trap(config, proto);
                case "potion": return new Potion(config, proto);
                case "missionItem": return new MissionItem(config, proto);
                case "box": return new Box(config, proto);
                case "npc": return new Npc(config, proto);
                case "collectable": return new Collectable(config, proto);
                case "chest": return new Chest(config, proto);
                case "teleport": return new Teleport(config, proto);
            }

            // A type string with no case above throws, naming the type.
            throw new InvalidOperationException("Unknown type: " + type);
        }
    }
}
