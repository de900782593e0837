/*
 * A step that completes at once, starting its chained children in the same tick.
 */
namespace coregame.renderer.maneuver.raw {
	public class EmptyManeuver : Maneuver {
		protected override bool Execute() {
			return true;
		}
	}
}
