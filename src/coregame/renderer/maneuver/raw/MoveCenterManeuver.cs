/*
 * Pans the field view by interpolating the FieldController centre from its value at activation to
 * a target, easing the progress ratio.
 */
using UnityEngine;

namespace coregame.renderer.maneuver.raw {
	public class MoveCenterManeuver : Maneuver {
		private readonly double _duration;
		private readonly Easing _easing;
		private readonly FieldController _controller;
		private readonly Vector2 _to;

		private Vector2 _from;

		public MoveCenterManeuver(FieldController controller,
			double x1, double y1, double duration = -1, Easing easing = null) {
			_controller = controller;
			_duration = duration;
			_to = new Vector2((float) x1, (float) y1);
			_easing = easing ?? Easing.Linear;
		}
 
		protected override void Init() {
			_from = new Vector2((float) _controller.X, (float) _controller.Y);
		}

		protected override bool Execute() {
			var ratio = _duration <= 0 ? 1 : ElapsedTime / _duration;
			var completed = ratio >= 1;
			if (ratio > 1) ratio = 1;

			// SetCenter clamps the interpolated point to the field edges. The visible pan can stop
			// short of the target while the stored centre still reaches it.
			MoveTo(Vector2.Lerp(_from, _to, (float) _easing.Map(ratio)));

			return completed;
		}

		private void MoveTo(Vector2 target) {
			_controller.SetCenter(target.x, target.y);
		}
	}
}
