/*
 * Two plain enums, Layout and ImageMode, numbered from zero in the order listed.
 */
namespace ui.q.types {

    public enum Layout {
        Fixed, Block
    }

    public enum ImageMode {
        Simple, Sliced, Tiled,
        FilledLeft, FilledRight, SkillRadial
    }
}
