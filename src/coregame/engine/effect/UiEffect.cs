/*
 * Empty base type from which every effect class here derives.
 */
using utils.lang;

namespace coregame.engine.effect {
	public abstract class UiEffect {



	}
}
