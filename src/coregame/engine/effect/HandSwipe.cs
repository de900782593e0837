/*
 * Data-free UI effect that KinoManager sends for ShowSwipe actions.
 */
namespace coregame.engine.effect {
	public class HandSwipe : UiEffect {
		public HandSwipe() { }
	}
}
