/*
 * Carries an armour bonus, Value, for Duration turns; it has no per-turn action.
 */
namespace coregame.engine.boost.impl {
    public class BoostExtraArmor : Boost {

        public readonly int Value;

        public BoostExtraArmor(int value, int duration) :base(duration) {
            Value = value;
        }

        public override BoostType GetBoostType() {
            return BoostType.ExtraArmor;
        }
    }
}
