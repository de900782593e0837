/*
 * Contract for any type that exposes a PropEditor through a read-only Editor property.
 */
namespace ui.q.gui {
    public interface IPropHolder {
        PropEditor Editor { get; }
    }
}
