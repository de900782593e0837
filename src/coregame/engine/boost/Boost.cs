/*
 * Base for timed effects. Each UseBoost call spends one turn, queues the subclass's action on the
 * context chain, and reports whether the effect has run out.
 */
using coregame.engine.ctx;
using JetBrains.Annotations;
using UnityEngine;

namespace coregame.engine.boost {
    public abstract class Boost {
        public abstract BoostType GetBoostType();

        protected Boost(utils.SimpleJSON.JSONNode config)
        {
            Duration = config["duration"].AsInt;
        }

        protected Boost(int duration) {
            Duration = duration;
        }

        public int Duration { get; private set; }

        public bool UseBoost(Context ctx) {
            // A duration of -1 marks a boost that never expires and never acts.
            if (Duration == -1) return false;

            Duration--;

            var result = DoBoostAction(ctx);

            if (result != null) {
                ctx.Then(result);
            }
                
            // With duration 3, the calls return false, false, then true on the third.
            return Duration == 0;
        }

        [CanBeNull]
        public virtual Chainable DoBoostAction(Context ctx) {
            return null;
        }
    }
}
