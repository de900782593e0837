/*
 * Calls a handler with the previous and the new value each time it updates from its source; before
 * the first update the previous value is default(T).
 */
using ui.x.iface;

namespace ui.x.prop {
    public class AChange<T> : Prop<T>, IDynamicNode {
        private readonly Prop<T> _parent;
        private readonly System.Action<T, T> _handler;

        public AChange(Prop<T> parent, System.Action<T, T> handler) {
            AddParent(parent, true);
            this._parent = parent;
            this._handler = handler;
        }

        public static AChange<T> New(Prop<T> source, System.Action<T, T> handler) {
            return new AChange<T>(source, handler);
        }

        protected override void DoUpdate() {
            T newVal = _parent.Get();
            _handler(Value, newVal);
            Value = newVal;
        }

        /// <summary>
        /// Nothing happens on attach; the XObj it was added to still destroys it in its own
        /// Destroy.
        /// </summary>
        public void AttachToParent(IObj parent) {
        }
    }
}
