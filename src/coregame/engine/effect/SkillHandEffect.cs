/*
 * UI effect holding a skill-list index; KinoManager may pass -1.
 */
namespace coregame.engine.effect {
	public class SkillHandEffect : UiEffect {

		public readonly int Index;

		public SkillHandEffect(int index) {
			Index = index;
		}
	}
}
