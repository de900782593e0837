/*
 * Display node that attaches a list of objects from a property to a parent object and replaces the
 * whole set whenever the list changes.
 */
using System.Collections.Generic;
using ui.x.iface;

namespace ui.x.prop {
    public class Repeater : IDynamicNode {
        private readonly Prop<List<IObj>> _elements;

        private ASink<List<IObj>> _action;

        public Repeater(Prop<List<IObj>> elements) {
            _elements = elements;
        }

        public void AttachToParent(IObj parent) {
            // el is captured by the sink below and holds the list currently attached, so each
            // update destroys the previous set before adding the new one.
            var el = _elements.Get();
            if (el != null) {
                foreach (var child in el) {
                    parent.Add(child);
                }
            }
            
            _action = _elements.MapAction(l => {
                if (el != null) {
                    foreach (var child in el) {
                        child.Destroy();
                    }
                }
                foreach (var child in l) {
                    parent.Add(child);
                }
                el = l;
            });
        }

        public void Destroy() {
            // Only the sink leaves the graph; the list property and the attached objects are left
            // as they are.
            _action.Destroy();
        }
    }
}
