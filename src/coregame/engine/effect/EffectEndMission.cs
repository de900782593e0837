/*
 * Data-free UI effect that KinoManager sends for EndMission actions.
 */
namespace coregame.engine.effect {
	public class EffectEndMission : UiEffect {
		public EffectEndMission() { }
	}
}
