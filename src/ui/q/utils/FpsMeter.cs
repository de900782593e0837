/*
 * Estimates frames per second from a ring buffer of the last 180 Time.time stamps and publishes
 * the result to Fps. Tick is meant to be called once per frame. Each call records the time, drops
 * the oldest stamp once the buffer is full, and divides the number of intervals covered by the
 * elapsed seconds.
 */
using ui.x.prop;
using UnityEngine;

namespace ui.q.utils {
  public class                                                    FpsMeter {
    public                                                        AVar<int>      Fps                     = new AVar<int>(0);
    double[]                                                      _times                  = new double[180];
    bool                                                          _init;
    int                                                           _newest;
    int                                                           _oldest;

    public void                                                   Tick() {
      // The first call only records a stamp, because a rate needs at least two stamps.
      if (!_init) {
        _times[_newest]                           = Time.time;
        _init                                     = true;
        return;
      }

      _newest                                     += 1;
      if (_newest == 180) {
        _newest                                   = 0;
      }
      _times[_newest]                             = Time.time;
      // When newest wraps onto oldest, the buffer is full, so oldest moves forward and the window
      // stays at 179 intervals.
      if (_oldest == _newest) {
        _oldest                                   += 1;
        if (_oldest == 180) {
          _oldest                                 = 0;
        }
      }

      // For example, after 61 ticks at 60 frames per second, newest is 60 and oldest is 0, giving
      // 60 intervals over 1.0 s, so Fps is 60. The int cast truncates any fraction.
      var intervals                               = _newest > _oldest
        ? _newest - _oldest
        : _newest + 180 - _oldest;
      var val                                     = (_times[_newest] - _times[_oldest]);
      Fps.Set((int) (intervals / val));
    }
  }
}
