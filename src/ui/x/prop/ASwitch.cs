/*
 * Property that mirrors whichever node a selector picks from its parent's value, rewiring its own
 * parents whenever the selection changes.
 */
using System;
using System.Collections.Generic;

namespace ui.x.prop {
    public class ASwitch<T> : Prop<T> {
        private readonly Func<Prop<T>> _nodeSelector;
        /// <summary>
        /// Node currently being mirrored, which is also one of this node's parents. It may be null.
        /// </summary>
        private Prop<T> _curNode;
        
        private ASwitch(BaseProp parent, Func<Prop<T>> nodeSelector) {
            AddParent(parent);
            _nodeSelector = nodeSelector;
        }
        
        protected override void DoUpdate() {
            var node = _nodeSelector();
            if (node != _curNode) {
                if (node != null) {
                    // The new node is linked before the old one is unlinked. Both use isAsync
                    // false, so nothing is queued during an update; the check below decides
                    // whether the value is ready.
                    AddParent(node, false);
                }

                if (_curNode != null) {
                    RemoveParents(new List<BaseProp>{_curNode}, false);
                }

                _curNode = node;
            }

            // If the chosen node is still pending, ModifiedParents is non-zero and Value is left
            // alone. When that node settles, it brings the count to zero and Settle runs DoUpdate
            // again, which then copies the value. A null selection yields default(T).
            if (ModifiedParents == 0 && State != NodeState.Valid) {
                Value = _curNode == null ? default(T) : _curNode.Get();
            }
        }

        public static ASwitch<T> New<TS>(Prop<TS> parent, Func<TS, Prop<T>> mapper) {
            return new ASwitch<T>(parent, () => mapper(parent.Get()));
        }
    }
}
