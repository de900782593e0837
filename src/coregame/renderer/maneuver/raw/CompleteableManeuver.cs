/*
 * Stays pending until Complete is called from outside, then finishes on its next tick.
 */
namespace coregame.renderer.maneuver.raw {
	public class CompleteableManeuver : Maneuver, ICompletable {
		private bool _done;
		
		public void Complete() {
			_done = true;
		}

		protected override bool Execute() {
			return _done;
		}
	}
}
