namespace ui.x.watch {
    public class Watch {
        private readonly System.Collections.Generic.List<Watch> _children = new System.Collections.Generic.List<Watch>();
        private System.Action _handler;
        private readonly System.Collections.Generic.List<Watch> _registry;
        private bool _modified;
        private bool _inRegistry;
        /// <summary>
        /// Number of this node's parents that are currently modified; Settle runs the handler only
        /// when it is zero.
        /// </summary>
        private int _modifiedParents;

        public Watch(bool modified, System.Action handler, System.Collections.Generic.List<Watch> registry) {
            _modified = modified;
            _handler = handler;
            _registry = registry;
            if (_modified) {
                registry.Add(this);
            }
        }

        /// <summary>
        /// Counts the new edge only if the parent is modified at the time of the call.
        /// </summary>
        public void AddParent(Watch parent) {
            parent._children.Add(this);
            if (parent._modified) {
                _modifiedParents++;
            }
        }

        public void Touch() {
            TouchInternal(true);
        }

        /// <summary>
        /// Only the directly touched node enters the registry; descendants are reached through
        /// Settle instead, and each of their counters goes up once per modified parent edge.
        /// </summary>
        private void TouchInternal(bool addToRegistry) {
            if (!_modified) {
                _modified = true;
                if (addToRegistry) {
                    _registry.Add(this);
                    _inRegistry = true;
                }
                foreach (var child in _children) {
                    child._modifiedParents++;
                    child.TouchInternal(false);
                }
            }
        }

        /// <summary>
        /// A child under two touched parents has a count of 2, so it settles only on the second
        /// parent's Settle.
        /// </summary>
        public void Settle() {
            if (_modified && _modifiedParents == 0) {
                _inRegistry = false;
                _modified = false;
                _handler();
                foreach (var child in _children) {
                    child._modifiedParents--;
                    child.Settle();
                }
            }
        }

        public void DestroyChild(Watch child) {
            child.Destroy();
            _children.Remove(child);
        }

        /// <summary>
        /// A modified node going away frees its children; any child left with no modified parents
        /// is registered so that it can still settle.
        /// </summary>
        private void Destroy() {
            if (_modified) {
                foreach (var child in _children) {
                    child._modifiedParents--;
                    if (child._modifiedParents == 0 && !child._inRegistry) {
                        _registry.Add(child);
                        child._inRegistry = true;
                    }
                }
            }
            _children.Clear();
        }
    }
}
