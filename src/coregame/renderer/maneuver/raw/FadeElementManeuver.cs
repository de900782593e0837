/*
 * Fades an element from its opacity at activation to a target over a duration, shaping the
 * progress with an easing.
 */
using ui.x.iface;

namespace coregame.renderer.maneuver.raw {
	public class FadeElementManeuver : Maneuver {
		private readonly double _duration;
		private readonly Easing _easing;
		private readonly IObj _element;
		private readonly double _to;

		private double _from;

		public FadeElementManeuver(IObj element, double toOpacity, double duration = -1, Easing easing = null) {
			_element = element;
			_duration = duration;
			_to = toOpacity;
			_easing = easing ?? Easing.Linear;
		}

		protected override void Init() {
			_from = _element.Opacity;
		}

		protected override bool Execute() {
			var ratio = _duration <= 0 ? 1 : ElapsedTime / _duration;
			var completed = ratio >= 1;
			if (ratio > 1) ratio = 1;

			// Example: from 1 to 0 with Squared easing at half the duration gives 1 - 0.25 = 0.75.
			_element.Opacity = _from + (_to - _from) * _easing.Map(ratio);

			return completed;
		}
	}
}
