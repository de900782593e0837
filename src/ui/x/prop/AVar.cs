/*
 * Mutable root property whose value is set from outside the graph.
 */
namespace ui.x.prop {
    public class AVar<T> : Prop<T> {
        public AVar(T value = default(T)) {
            Set(value);
            AddRoot(this);
        }
        
        public static AVar<T> New(T value = default(T)) {
            return new AVar<T>(value);
        }

        /// <summary>
        /// The value is stored at once, so Get returns it even before Tick. Only a Valid node is
        /// marked and queued, so several Sets before a Tick queue it once.
        /// </summary>
        public void Set(T value) {
            Value = value;
            if (State == NodeState.Valid) {
                Touch(NodeState.Modified, false);
                AddToModified(this);
            }
        }
    }
}
