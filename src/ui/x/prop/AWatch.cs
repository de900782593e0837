/*
 * Property that polls a getter. Being in the watcher list makes every Tick mark it Modified and
 * rerun the getter, until Unwatch takes it out.
 */
using System;

namespace ui.x.prop {
    public class AWatch<T> : Prop<T> {
        private readonly Func<T> _getter;

        private AWatch(Func<T> getter) {
            _getter = getter;
            WatchAlways(this);
            AddRoot(this);
        }

        public void Unwatch() {
            StopWatching(this);
        }

        protected override void DoUpdate() {
            Value = _getter();
        }

        public static AWatch<T> Watch(Func<T> getter) {
            return new AWatch<T>(getter);
        }
    }
}
