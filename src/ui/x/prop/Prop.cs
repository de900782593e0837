using System.Collections.Generic;

namespace ui.x.prop {
    /// <summary>
    /// Valid comes first, so a freshly constructed node starts out Valid.
    /// </summary>
    public enum NodeState {
        Valid,
        Modified,
        Unknown
    }

    public class Prop<T> : BaseProp {
        // DataFlow:
        // Data goes only one way: S1 -> S2 -> ... -> Sn
        // Eventual consistency: if no activity going on, all Si must be valid 

        protected T Value;

        public Prop() {
        }

        public T Get() {
            return Value;
        }

        /// <summary>
        /// Adds a dependency that triggers recomputation without being read by DoUpdate.
        /// </summary>
        public void DependOn(BaseProp parent) {
            AddParent(parent);
        }

        public void Undepend(BaseProp parent) {
            RemoveParents(new List<BaseProp>{parent});
        }
    }
}
