/*
 * UI effect that shows (true) or hides (false) the tutorial hand.
 */
namespace coregame.engine.effect {
	public class TutorHandEffect: UiEffect {

		public readonly bool Show;

		public TutorHandEffect(bool show) {
			Show = show;
		}
	}
}
