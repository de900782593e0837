/*
 * Static class of int constants: None is -1 and the others are 0 and 2 through 5.
 */
namespace ui.x.pool
{
    public static class XType
    {
        public const int None = -1;
        public const int Image = 0;
        public const int Text = 2;
        public const int Scroll = 3;
        public const int Button = 4;
        public const int Root = 5;
    }
}
