/*
 * Core of a push-based dependency graph. Each node keeps its parents, its children, a NodeState
 * and ModifiedParents, the number of parents not yet Valid. Changes mark a node and its
 * descendants Modified or Unknown through Touch. Tick then settles them, running DoUpdate on a
 * node only once all its parents are Valid and cascading down as counts reach zero. Static lists
 * hold the nodes polled every Tick, the nodes queued to settle and, in debug mode, the roots
 * checked afterwards.
 */
using System;
using System.Collections.Generic;
using ui.q;
using UnityEngine;

namespace ui.x.prop {
    /// <summary>
    /// A new node starts Valid, because Valid is the first NodeState value. That is why adding a
    /// parent to a fresh node queues it for Tick.
    /// </summary>
    public abstract class BaseProp {
        /**
         * Valid - up-to-date and doesn't need updating
         * Modified - needs updating
         * Unknown - may need updating, becomes Modified when touched
         */
        protected NodeState State;

        /// <summary>
        /// While set and false, Settle returns early, so this node and everything below it stay
        /// unsettled.
        /// </summary>
        private Prop<bool> _updateCondition;
        private bool _destroyed;

        /// <summary>
        /// Number of parents that are currently not Valid; a node may only become Valid when this
        /// is zero. Touch increments it, and a parent's Settle or Destroy decrements it.
        /// </summary>
        protected int ModifiedParents;

        protected readonly List<BaseProp> Parents = new List<BaseProp>();

        private readonly List<BaseProp> _children = new List<BaseProp>();

        // DEBUG

        private static int Count = 0;

        /// <summary>
        /// Debug instance counter. It drops only when the garbage collector finalizes a node, not
        /// on Destroy.
        /// </summary>
        ~BaseProp() {
            Count--;
        }

        public static void PrintCount() {
            Debug.Log("Prop count = " + Count);
        }

        /// <summary>
        /// Nodes that are marked Modified and recomputed at the start of every Tick.
        /// </summary>
        private static readonly List<BaseProp> Watchers = new List<BaseProp>();

        /// <summary>
        /// First-in-first-out queue of nodes whose settling Tick must start, because no parent's
        /// settle will reach them. Entries may repeat.
        /// </summary>
        private static readonly List<BaseProp> Modified = new List<BaseProp>();

        private static bool _modifiedLock = false;

        // Optimization for validation
        private static readonly List<BaseProp> Roots = new List<BaseProp>();
        private static bool _validate;

        protected BaseProp() {
            Count++;
        }

        protected virtual void Touch(NodeState newState, bool incUnsettled) {
            if (_destroyed) {
                throw new InvalidOperationException("Property is destroyed");
            }

            if (incUnsettled) {
                ModifiedParents++;
            }

            // A Valid node passes the change on, and its children count it as a new unsettled
            // parent. An Unknown node upgraded to Modified passes the upgrade on without counting
            // again, since its children already counted it. A Modified node ignores further
            // touches. Example: touching a Valid parent Modified turns its Valid child Modified
            // with ModifiedParents 1.
            if (State == NodeState.Valid || State == NodeState.Unknown && newState == NodeState.Modified) {
                TouchChildren(newState, State == NodeState.Valid);
                State = newState;
            }
        }

        protected void TouchChildren(NodeState newState, bool incUnsettled) {
            for (var i = 0; i < _children.Count; i++) {
                var child = _children[i];
                child.Touch(newState, incUnsettled);
            }
        }

        protected void AddParents(List<BaseProp> parents, bool isAsync = true) {
            if (_destroyed) {
                throw new InvalidOperationException("Property is destroyed");
            }

            if (parents.Count == 0) {
                return;
            }
            
            foreach (var p in parents) {
                if (p.State != NodeState.Valid) {
                    ModifiedParents++;
                }

                Parents.Add(p);
                p._children.Add(this);
            }

            // A node that was Valid and has only Valid parents would never be reached by a
            // parent's settle cascade, so it is queued for Tick. With isAsync false, the caller
            // decides instead.
            if (State == NodeState.Valid && ModifiedParents == 0 && isAsync) {
                AddToModified(this);
            }

            Touch(NodeState.Modified, false);
        }

        protected void AddParent(BaseProp parent, bool isAsync = true) {
            if (_destroyed) {
                throw new InvalidOperationException("Property is destroyed");
            }

            if (parent.State != NodeState.Valid) {
                ModifiedParents++;
            }

            Parents.Add(parent);
            parent._children.Add(this);
            
            if (State == NodeState.Valid && ModifiedParents == 0 && isAsync) {
                AddToModified(this);
            }

            Touch(NodeState.Modified, false);
        }

        protected void RemoveParents(List<BaseProp> parents, bool isAsync = true) {
            if (_destroyed) {
                throw new InvalidOperationException("Property is destroyed");
            }

            if (parents.Count == 0) {
                return;
            }
            
            foreach (var p in parents) {
                if (p.State != NodeState.Valid) {
                    ModifiedParents--;
                }

                Parents.Remove(p);
                p._children.Remove(this);
            }

            // This queues even when the node is no longer Valid, since removing the last pending
            // parent may leave nothing else to start its settle.
            if (ModifiedParents == 0 && isAsync) {
                AddToModified(this);
            }

            Touch(NodeState.Modified, false);
        }

        protected virtual void DoUpdate() {
        }

        private void Settle() {
            if (_destroyed) {
                throw new InvalidOperationException("Property is destroyed");
            }

            // A false update condition stops here, so children keep waiting. The condition is a
            // parent, so its own settling retries this node.
            if (_updateCondition != null && !_updateCondition.Get()) {
                return;
            }

            // Unknown nodes skip DoUpdate and keep their value; they only become Valid.
            if (State == NodeState.Modified) {
                DoUpdate();
            }

            if (ModifiedParents != 0 && State == NodeState.Valid) {
                throw new InvalidOperationException("How is this possible?");
            }

            // Becoming Valid releases one pending parent from each child. A child whose count
            // reaches zero is settled right away and recursively, so a change flows down
            // depth-first within the same Tick.
            if (ModifiedParents == 0 && State != NodeState.Valid) {
                State = NodeState.Valid;
                for (var i = 0; i < _children.Count; i++) {
                    var child = _children[i];
                    child.ModifiedParents--;
                    if (child.ModifiedParents == 0) {
                        child.Settle();
                    }
                }
            }
        }

        private void Validate() {
            // Nodes gated by an update condition may stay unsettled, so neither they nor their
            // subtrees are checked.
            if (_updateCondition != null) return;
            if (State != NodeState.Valid) {
                throw new InvalidOperationException("State must be valid");
            }

            if (ModifiedParents != 0) {
                throw new InvalidOperationException("Modified parents must be null");
            }

            foreach (var child in _children) {
                child.Validate();
            }
        }

        public void UpdateOn(Prop<bool> condition) {
            var field = (BaseProp) condition;
            // The condition must still be Modified so that adding it as a parent counts it as
            // pending. This node then first settles after the condition has a value.
            if (field.State != NodeState.Modified) {
                throw new InvalidOperationException("condition is expected to be modified");
            }

            AddParent(field);
            _updateCondition = condition;
        }

        protected void AddToModified(BaseProp prop) {
            if (_modifiedLock) {
                throw new InvalidOperationException("Modified is currently iterating");
            }
            
            Modified.Add(prop);
        }

        protected void WatchAlways(BaseProp prop) {
            Watchers.Add(prop);
        }

        protected void StopWatching(BaseProp prop) {
            Watchers.Remove(prop);
        }

        public void Destroy() {
            // Unlinks this node in both directions. If it was not Valid, each child loses a
            // pending parent and is queued once nothing else holds it back.
            foreach (var p in Parents) {
                p._children.Remove(this);
            }
            Parents.Clear();

            foreach (var child in _children) {
                child.Parents.Remove(this);
                if (State != NodeState.Valid) {
                    child.ModifiedParents--;
                    if (child.ModifiedParents == 0) {
                        AddToModified(child);
                    }
                }
            }
            _children.Clear();
        }

        protected static void AddRoot(BaseProp root) {
            // Roots are recorded only while debug mode is on, so nodes created before
            // SetDebugMode(true) are never validated.
            if (_validate) Roots.Add(root);
        }

        public static void Tick() {
            // Mark all as modified
            foreach (var node in Watchers) {
                // Touching marks each watcher and its descendants Modified, so the settles below
                // recompute all of them.
                node.Touch(NodeState.Modified, false);
            }
            
            // Update watchers
            foreach (var node in Watchers.ToArray()) {
                if (node.ModifiedParents == 0) {
                    node.Settle();
                }
            }
            
            // Settle the rest
            while (Modified.Count > 0) {
                var n = Modified[0];
                Modified.RemoveAt(0);
                // Entries that still have pending parents are skipped, since their parents'
                // cascade settles them. Repeated entries do no harm, because settling a Valid node
                // with no pending parents does nothing.
                if (n.ModifiedParents == 0) {
                    n.Settle();
                }
            }

            Modified.Clear();

            if (_validate) {
                foreach (var r in Roots) {
                    r.Validate();
                }
            }
        }

        /// <summary>
        /// Clears only the static lists and flags; links between nodes are left as they are.
        /// </summary>
        public static void CleanUp() {
            Watchers.Clear();
            Modified.Clear();
            Roots.Clear();
            _modifiedLock = false;
        }

        public static void SetDebugMode(bool enabled) {
            _validate = enabled;
        }
    }
}
