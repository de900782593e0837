/*
 * Moves an element along a path given by two functions of the progress ratio. The functions
 * receive values clamped to 0..1 and return absolute coordinates.
 */
using ui.x.iface;
using UnityEngine;

namespace coregame.renderer.maneuver.raw {
	public class CurveMoveManeuver : Maneuver {
		private readonly double _duration;
		private readonly System.Func<double, double> _xMap;
		private readonly System.Func<double, double> _yMap;
		private readonly IObj _element;

		private Vector2 _from;

		public CurveMoveManeuver(
			IObj element,
			double duration,
			System.Func<double, double> xMap,
			System.Func<double, double> yMap) {
			_element = element;
			_duration = duration;
			_xMap = xMap;
			_yMap = yMap;
		}

		protected override bool Execute() {
			// A duration of zero or less jumps straight to ratio 1 and completes on activation.
			// The final tick always applies the endpoint.
			var ratio = _duration <= 0 ? 1 : ElapsedTime / _duration;
			var completed = ratio >= 1;
			if (ratio > 1) ratio = 1;

			_element.X = _xMap(ratio);
			_element.Y = _yMap(ratio);

			return completed;
		}
	}
}
