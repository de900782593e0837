/*
 * Holds a settable value in the property graph and is registered as a root. Once Listen is called
 * it follows another property instead, and from then on Set throws.
 */
namespace ui.x.prop {
    public class AAttr<T> : Prop<T> {
        private Prop<T> _parent;

        public AAttr(T value = default(T)) {
            Set(value);
            AddRoot(this);
        }

        public void Set(T value) {
            if (_parent != null)
                throw new System.InvalidOperationException("Property is listening");
            Value = value;
            // Only a node in Valid state is marked Modified and queued; in any other state the new
            // value is just stored.
            if (State == NodeState.Valid) {
                Touch(NodeState.Modified, false);
                AddToModified(this);
            }
        }

        protected override void DoUpdate() {
            // A listening attribute copies its source's value on each update.
            if (_parent != null)
                Value = _parent.Get();
        }

        public void Listen(Prop<T> parent) {
            if (_parent != null)
                throw new System.InvalidOperationException("Property is already listening");
            _parent = parent;
            AddParent(parent, true);
        }

        public static AAttr<T> New(T value) {
            return new AAttr<T>(value);
        }
    }
}
