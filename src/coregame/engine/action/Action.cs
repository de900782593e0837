/*
 * Base for engine actions. Each subclass changes game state through the Context in Apply and
 * returns a Chainable built from renderer calls. FromJson builds only the config-driven kinds;
 * ActionHeroMove is constructed directly with a hero and tile.
 */
namespace coregame.engine.action {
    using System;
    using coregame.engine.action.impl;
    using coregame.engine.ctx;
    using utils.SimpleJSON;

    public abstract class Action {
     
        /// <summary>
        /// Subclasses change the model during this call; the returned Chainable only carries the
        /// matching presentation steps.
        /// </summary>
        public abstract Chainable Apply(Context ctx);

        public static Action FromJson(JSONNode config) {
            // Only "heal" and "trap" are recognised; any other type throws
            // InvalidOperationException.
            switch (config["type"].Value) {
                case "heal":
                    return new ActionHeal(config);
                case "trap":
                    return new ActionTrap(config);
            }

            throw new InvalidOperationException();
        }
    }
}
