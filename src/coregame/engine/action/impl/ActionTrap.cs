/*
 * Trap damage: Apply lowers hero health by the configured amount through a negative IncreaseHp,
 * forked with an empty renderer step. It then follows with an explosion effect at the hero's
 * location.
 */
namespace coregame.engine.action.impl {
    using coregame.engine.ctx;
    using coregame.engine.effect;
    using utils.SimpleJSON;

    public class ActionTrap : Action {
        
        private readonly int _damage;
        
        public ActionTrap(JSONNode config) {
            // Stored as a positive amount and negated when applied; for example, damage 4 calls
            // IncreaseHp(-4).
            _damage = config["damage"].AsInt;
        }

        public override Chainable Apply(Context ctx) {
            return Ext.Then(Ext.Fork(ctx.Renderer.Empty(), ctx.Hero.IncreaseHp(-_damage, ctx)),
                ctx.Renderer.ShowEffect(new SimpleEffect(EffectType.Explosion), ctx.Hero.Location));
        }
    }
}
