/*
 * Base for objects that carry an integer Id. The Id comes from a numeric "id" in config, is passed
 * in directly, or is generated from a shared counter.
 */
using System.Threading;
using coregame.engine;
using coregame.engine.ctx;
using coregame.engine.ext;
using coregame.engine.mapobject;
using coregame.engine.skill;
using coregame.engine.support;
using coregame.engine.tile;
using JetBrains.Annotations;
using utils.SimpleJSON;

namespace coregame.model
{
    public abstract class Identifiable
    {
        public readonly int Id;

        protected Identifiable([CanBeNull] JSONNode config)
        {
            // A missing config or a non-numeric "id" falls back to a generated id.
            Id = config != null && config["id"].IsNumber ? config["id"].AsInt : GetNextId();
        }

        protected Identifiable(int id)
        {
            Id = id;
        }

        protected Identifiable()
        {
            Id = GetNextId();
        }

        /// <summary>
        /// Static, so all subclasses draw from one counter.
        /// </summary>
        private static int _nextId;

        public static int GetNextId()
        {
            // Thread-safe. The first generated id is 1001, keeping generated ids above 1000 where
            // config ids are expected to sit.
            return Interlocked.Increment(ref _nextId) + 1000;
        }
    }
}
