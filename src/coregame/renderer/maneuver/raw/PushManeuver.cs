/*
 * Moves an element to a target on a wobbling path. At activation it records the distance and
 * direction from its start to the target, then swings that direction a little as it goes.
 */
using ui.x.iface;
using UnityEngine;

namespace coregame.renderer.maneuver.raw {
	public class PushManeuver : Maneuver {
		private readonly double _duration;
		private readonly Easing _easing;
		private readonly IObj _element;

		private double _alpha;
		private double _x1;
		private double _y1;
		private double _r;
		private double _rnd;

		public PushManeuver(IObj element,
			double x1, double y1, double duration = -1, Easing easing = null) {
			_element = element;
			_duration = duration;
			_x1 = x1;
			_y1 = y1;
			// The swing speed is picked at random between 5 and 10 for each maneuver, so pushes
			// created together still swing differently.
			_rnd = 5f + 5f * Random.value;
			_easing = easing ?? Easing.Linear;
		}

		protected override void Init() {
			var dx = _x1 - _element.X;
			var dy = _y1 - _element.Y;

			_r = System.Math.Sqrt(dx * dx + dy * dy);
			_alpha = System.Math.Atan2(dy, dx);
		}

		protected override bool Execute() {
			var ratio = _duration <= 0 ? 1 : ElapsedTime / _duration;
			var completed = ratio >= 1;
			if (ratio > 1) ratio = 1;

			// r is the fraction of the distance still left. At 1 the element sits at its start,
			// and at 0 it lands exactly on the target whatever the swing. The angle offset never
			// exceeds 0.3 radians.
			var r = 1 - _easing.Map(ratio);

			var a = _alpha + 0.3 * System.Math.Sin((1 - r) * _rnd);
			_element.X = _x1 - _r * r * System.Math.Cos(a);
			_element.Y = _y1 - _r * r * System.Math.Sin(a);

			return completed;
		}
	}
}
