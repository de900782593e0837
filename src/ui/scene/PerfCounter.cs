/*
 * Keeps 100-slot ring buffers of timings and call timestamps, used for an average frame time and a
 * rough call rate.
 */
using UnityEngine;

namespace ui.scene
{
    public class PerfCounter
    {
        private readonly double[] times = new double[100];
        private readonly double[] callTimes = new double[100];
        private int wheel;

        public void AddTiming(double ms)
        {
            var t2 = callTimes[wheel];
            var now = Time.realtimeSinceStartup;
            callTimes[wheel] = now;
            fpsDelta = now - t2;
            times[wheel] = ms;
            wheel++;
            if (wheel == 100)
            {
                wheel = 0;
            }
        }

        public double GetAvgMs()
        {
            var allDur = 0d;
            for (var i = 0; i < times.Length; i++)
            {
                var d = this.times[i];
                allDur += d;
            }
            // Always divides by 100, so before 100 timings are added the empty zero slots pull the
            // average down.
            return allDur / 100d;
        }

        /// <summary>
        /// fpsDelta is the time between this call and the call 100 calls earlier, so 100 divided by
        /// it gives calls per second; 100 calls over 2 seconds give 50.
        /// </summary>
        public int GetAvgFps()
        {
            return (int) (100d / fpsDelta);
        }
        
        private double fpsDelta;
    }
}
