/*
 * Input is skipped when an awaited skill is set and the input differs.
 */
using coregame.engine.skill;

namespace coregame.engine.input {
	public class InputManager {

		private SkillType _waitSkillInput;

		public bool ShouldSkipInput(PlayerInput input) {
			return _waitSkillInput != SkillType.None && input.SkillType != _waitSkillInput;
		}

	}
}
