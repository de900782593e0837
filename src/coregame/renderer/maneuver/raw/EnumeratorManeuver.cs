/*
 * Runs a subclass's iterator one step per tick, restarting it on each activation, and completes
 * once the iterator is exhausted. Yielded values are ignored.
 */
using System.Collections.Generic;

namespace coregame.renderer.maneuver.raw {
	public abstract class EnumeratorManeuver : Maneuver {
		private IEnumerator<int> _actions;

		protected abstract IEnumerable<int> Actions();
		
		protected override void Init() {
			_actions = Actions().GetEnumerator();
		}

		protected override bool Execute() {
			return !_actions.MoveNext();
		}
	}
}
