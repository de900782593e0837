/*
 * Data-free UI effect that KinoManager sends for its Arrow action.
 */
namespace coregame.engine.effect {
	public class CompleteArrow : UiEffect {
		public CompleteArrow() { }
	}
}
