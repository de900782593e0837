/*
 * UI effect holding a single angle as a double.
 */
namespace coregame.engine.effect {
	public class PushEffect : UiEffect {

		public readonly double Angle;

		public PushEffect(double angle) {
			Angle = angle;
		}
	}
}
