/*
 * Display node that keeps one object, chosen by a property, attached to a parent object.
 */
using ui.x.iface;

namespace ui.x.prop {
    public class IfNode : IDynamicNode {
        private readonly Prop<IObj> _element;

        private ASink<IObj> _action;

        public IfNode(Prop<IObj> element) {
            _element = element;
        }

        public void AttachToParent(IObj parent) {
            // The current object is added at once. After that, the sink destroys the previously
            // added object and adds the new one each time the property settles, tracking the
            // attached object in the captured el.
            var el = _element.Get();
            if (el != null) parent.Add(el);
            _action = _element.MapAction(newValue => {
                if (el != null) el.Destroy();
                parent.Add(newValue);
                el = newValue;
            });
        }

        public void Destroy() {
            // Takes both the sink and the element property out of the graph.
            _action.Destroy();
            _element.Destroy();
        }
    }
}
