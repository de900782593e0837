/*
 * Provides a per-frame OnTick event and a ServerClock value holding the integer part of
 * UnixTime.Microtime. InitTicker attaches the handler that refreshes the clock and checks video,
 * then sets up buttons and video.
 */
using System;
using state.video;
using ui.support;
using ui.x;
using ui.x.prop;
using ui.x.support;
using utils;

namespace ui.scene
{
    public static class Ticker
    {
        /// <summary>
        /// Starts with an empty delegate so OnTick() can be invoked even with no subscribers.
        /// </summary>
        public static event Action OnTick = delegate { };
        public static AVar<int> ServerClock = new AVar<int>((int) UnixTime.Microtime());
        private static int _timeCache;

        public static void SceneTick()
        {
            OnTick();
        }

        public static void InitTicker()
        {
            OnTick += delegate
            {
                var curTime = (int) UnixTime.Microtime();
                // Set is called only when the integer time changes, not on every frame.
                if (curTime != _timeCache)
                {
                    ServerClock.Set(curTime);
                    _timeCache = curTime;
                }
                Video.CheckIfNeeded(curTime);
            };
            SButton.Init();
            Video.Init();
        }
    }
}
