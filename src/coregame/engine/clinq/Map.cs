/*
 * Starting point for object queries. Each read of Q gives a new, empty CQuery, so filters never
 * carry over between uses.
 */
using coregame.engine.mapobject;
using coregame.engine.tile;

namespace coregame.engine.clinq {
    public class Map {
        public static CQuery<MapObject> Q {
            get {
                return new CQuery<MapObject>();
            }
        }
    }
}
