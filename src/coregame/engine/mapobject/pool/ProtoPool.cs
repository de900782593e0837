/*
 * Indexes prototype JSON nodes by their prototypeId so objects can be built by id. A later node
 * with the same id replaces an earlier one.
 */
using System;
using System.Collections.Generic;
using utils.SimpleJSON;

namespace coregame.engine.mapobject.pool
{
    public class ProtoPool
    {
        private Dictionary<int, JSONNode> _pool = new Dictionary<int, JSONNode>();
        
        public ProtoPool(JSONNode config)
        {
            foreach (var node in config.AsArray)
                _pool[node["prototypeId"].AsInt] = node;
        }

        /// <summary>
        /// An id not in the pool throws KeyNotFoundException from the dictionary lookup.
        /// </summary>
        public JSONNode this[int id]
        {
            get
            {
                try 
                {
                    return _pool[id];
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }
    }
}
