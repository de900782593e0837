/*
 * UI effect wrapping a Damage value; Q.Damage creates it.
 */
using coregame.engine.support;

namespace coregame.engine.effect {
	public class DamageTextEffect : UiEffect {

		public readonly Damage damage;

		public DamageTextEffect(Damage damage) {
			this.damage = damage;
		}
	}
}
