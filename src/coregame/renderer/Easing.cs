/*
 * Named curves that map a progress ratio, normally 0 to 1, to the fraction a maneuver applies.
 */
using System;

namespace coregame.renderer {
	public class Easing {
		private readonly Func<double, double> _mapper;

		public readonly static Easing Linear = new Easing(val => val);

		/// <summary>
		/// Zigzag: 0.2 maps to 0.2, 0.4 to 0.1 and 0.6 to 0.1. It peaks at 0.25 at ratios 0.25 and
		/// 0.75 and is back to 0 at 0.5 and 1.
		/// </summary>
		public readonly static Easing InvalidMove = new Easing(val => {
			val = val > 0.5 ? 1 - val : val;
			return val > 0.25 ? 1.0 / 2 - val : val;
		});

		public readonly static Easing Squared = new Easing(val => {
			return val * val;
		});
		
		public readonly static Easing Sine = new Easing(val => {
			return 0.5 * Math.Sin(val * 3.14);
		});

		private Easing(Func<double, double> mapper) {
			this._mapper = mapper;
		}

		public double Map(double input) {
			return this._mapper(input);
		}
	}
}
