/*
 * UI effect holding a single integer heal value.
 */
namespace coregame.engine.effect {
	public class HealTextEffect : UiEffect {

		public readonly int Value;

		public HealTextEffect(int value) {
			Value = value;
		}
	}
}
