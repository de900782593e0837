/*
 * Passes a parent property's value through, but marks its children Modified only when the given
 * detector reports a change between the new value and the previous one.
 */
using System;

namespace ui.x.prop {
    public class ACache<T> : Prop<T> {
        private readonly Prop<T> _parent;
        private readonly Func<T, T, bool> _changeDetector;

        private ACache(Prop<T> parent, Func<T, T, bool> changeDetector) {
            _parent = parent;
            _changeDetector = changeDetector;
            AddParent(parent, true);
        }

        protected override void Touch(NodeState newState, bool incUnsettled) {
            if (incUnsettled) ModifiedParents++;
            // From Valid, children are only marked Unknown, not Modified; a cache in Unknown state
            // can still be raised to Modified.
            if (State == NodeState.Valid || (State == NodeState.Unknown && newState == NodeState.Modified)) {
                bool recheck = State == NodeState.Valid;
                TouchChildren(NodeState.Unknown, recheck);
                State = newState;
            }
        }

        protected override void DoUpdate() {
            // The detector gets the new value first and the previous one second, and children are
            // marked Modified only when it returns true.
            bool change = _changeDetector(_parent.Get(), Value);
            Value = _parent.Get();
            if (change) {
                TouchChildren(NodeState.Modified, false);
            }
        }

        public static ACache<T> New(Prop<T> parent, Func<T, T, bool> changeDetector) {
            return new ACache<T>(parent, changeDetector);
        }
    }
}
