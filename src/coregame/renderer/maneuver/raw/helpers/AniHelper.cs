/*
 * Drives a timed effect in three stages on absolute times: init once start is reached, update with
 * progress from 0 toward 1 until end, then finalize once.
 */
using System;

namespace coregame.renderer.maneuver.raw.helpers {
	public class AniHelper {
		private readonly Action _init;
		private readonly Action _finalize;
		private readonly Action<double> _update;
		private readonly double _end;
		private readonly double _start;
		private int _state;

		public AniHelper(Action init, Action<double> update, Action finalize, double start, double end) {
			this._init = init;
			this._finalize = finalize;
			this._update = update;
			this._start = start;
			this._end = end;
		}

		public bool Tick(double time) {
			if (_state == 0 && time >= _start) {
				_init();
				_state = 1;
			}

			if (_state == 1) {
				if (time < _end) {
					// Example: start 1, end 3 and time 2 give 0.5. This runs only while start <=
					// time < end, so the divisor is positive. A time already past end runs init
					// and finalize in one tick, with no update.
					_update((time - _start) / (_end - _start));
				} else {
					_finalize();
					_state = 2;
				}
			}

			return _state == 2;
		}
	}
}
