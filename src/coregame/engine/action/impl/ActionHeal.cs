/*
 * Heals the hero by a configured amount. Apply raises Health through IncreaseHp and forks the heal
 * visual, the heal sound and the heal animation together. It adds a floating heal-text effect only
 * when health actually rose.
 */
namespace coregame.engine.action.impl {
    using coregame.engine.ctx;
    using coregame.engine.effect;
    using utils.SimpleJSON;

    public class ActionHeal : Action {
    
        /// <summary>
        /// Read from "value" and passed unchanged to IncreaseHp.
        /// </summary>
        public readonly int Value;

        public ActionHeal(JSONNode config) {
            Value = config["value"].AsInt;
        }

        public override Chainable Apply(Context ctx) {
            // Captured before IncreaseHp runs inside the Fork arguments below, so the later
            // difference is the HP actually gained.
            var lastHp = ctx.Hero.Health;

            var chainable = Ext.Fork(Ext.Fork(Ext.Fork(
                        ctx.Renderer.ShowEffect(new SimpleEffect(EffectType.Heal), ctx.Hero.Location),
                        ctx.Renderer.ShowEffect(SoundEffect.Heal, null)),
                    ctx.Hero.IncreaseHp(Value, ctx)),
                ctx.Renderer.HealCharacter(ctx.Hero));

            var delta = ctx.Hero.Health - lastHp;

            // Example: Health 7 before and 10 after gives delta 3 and a HealTextEffect(3). When
            // Health is unchanged, delta is 0 and no text is requested.
            if (delta > 0) {
                Ext.Fork(chainable, ctx.Renderer.ShowEffect(new HealTextEffect(delta), ctx.Hero.Location));
            }

            return chainable;
        }
    }
}
