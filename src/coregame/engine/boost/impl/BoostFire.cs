/*
 * Burns its target for fixed damage on each use except the first.
 */
using coregame.engine.ctx;
using coregame.engine.mapobject.impl;
using JetBrains.Annotations;

namespace coregame.engine.boost.impl {
    public class BoostFire : Boost {
        private readonly int _damage;
        private readonly Character _target;
        private bool _firstMove = true;
        public BoostFire(int duration, int damage, Character target):base(duration) {
            _damage = damage;
            _target = target;
        }

        public override BoostType GetBoostType() {
            return BoostType.Fire;
        }

        [CanBeNull]
        public override Chainable DoBoostAction(Context ctx) {
            // The first use only clears the flag. With duration 3, the target burns on the second
            // and third uses, twice in all.
            if (_firstMove) {
                _firstMove = false;
                return null;
            } else {
                return DoBurn(ctx);
            }
        }

        /// <summary>
        /// Can also be called directly, which bypasses the first-turn skip.
        /// </summary>
        public Chainable DoBurn(Context ctx) {
            return _target.IncreaseHp(-_damage, ctx);
        }
    }
}
