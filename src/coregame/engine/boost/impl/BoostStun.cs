/*
 * A Stun-type boost lasting Duration turns, with no per-turn action.
 */
namespace coregame.engine.boost.impl {
    public class BoostStun : Boost {
        public BoostStun(int duration) :base(duration) {
        }

        public override BoostType GetBoostType() {
            return BoostType.Stun;
        }
    }
}
