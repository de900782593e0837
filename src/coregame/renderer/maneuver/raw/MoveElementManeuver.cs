/*
 * Moves an element in a straight line from its position at activation to a fixed target, easing
 * the progress ratio.
 */
using ui.x.iface;
using UnityEngine;

namespace coregame.renderer.maneuver.raw {
	public class MoveElementManeuver : Maneuver {
		private readonly double _duration;
		private readonly Easing _easing;
		private readonly IObj _element;
		private readonly Vector2 _to;

		private Vector2 _from;

		public MoveElementManeuver(IObj element,
			double x1, double y1, double duration = -1, Easing easing = null) {
			_element = element;
			_duration = duration;
			_to = new Vector2((float) x1, (float) y1);
			_easing = easing ?? Easing.Linear;
		}

		protected override void Init() {
			_from = new Vector2((float) _element.X, (float) _element.Y);
		}

		protected override bool Execute() {
			// Example: a duration of 0.7 with 0.35 elapsed gives ratio 0.5, so a linear move sits
			// halfway. A duration of zero or less jumps to the target at once.
			var ratio = _duration <= 0 ? 1 : ElapsedTime / _duration;
			var completed = ratio >= 1;
			if (ratio > 1) ratio = 1;

			MoveTo(Vector2.Lerp(_from, _to, (float) _easing.Map(ratio)));

			return completed;
		}

		private void MoveTo(Vector2 target) {
			_element.X = target.x;
			_element.Y = target.y;
		}
	}
}
