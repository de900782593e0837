/*
 * Declares an empty class with no members in this namespace.
 */
namespace ui.layout.windows.lawka {
    public class LawkaUtils {
    }
}
