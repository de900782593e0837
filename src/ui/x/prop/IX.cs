/*
 * Contract for a node that attaches itself to an IObj parent and can be destroyed.
 */
using ui.x.iface;

namespace ui.x.prop {
    public interface IDynamicNode {
        void AttachToParent(IObj parent);
        void Destroy();
    }
}
