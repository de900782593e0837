/*
 * A Shaman-type boost lasting Duration turns, with no per-turn action.
 */
namespace coregame.engine.boost.impl {
    public class BoostShaman : Boost {
        public BoostShaman(int duration) :base(duration) {
        }

        public override BoostType GetBoostType() {
            return BoostType.Shaman;
        }
    }
}
