/*
 * Manages a screen shade and a reference-counted spinner. Calls to Spinner and Unspinner must be
 * paired. Only the first Spinner call creates and shows the spinner and adds a "spinner" entry to
 * TagStorage. Only the Unspinner call that brings the count back to zero stops it, destroys it and
 * removes that entry.
 */
using system.localization;
using tutor.tag;
using ui.layout.windows.overlay;

namespace ui.managers
{
    public static class MOverlay
    {
        private static Overlay _current;
        private static Overlay _shade;
        private static Spinner _spinner;
        private static int _spinnerCount;

        public static void Shade()
        {
            _shade = new Overlay();
            _shade.Show();
        }

        public static void Unshade()
        {
            _shade.Destroy();
        }

        public static void Spinner()
        {
            _spinnerCount++;

            if (_spinnerCount > 1)
            {
                return;
            }

            _spinner = new Spinner();
            _spinner.Show();
            TagStorage.Create(null, "spinner");
        }

        public static void Unspinner()
        {
            _spinnerCount--;

            if (_spinnerCount > 0)
            {
                return;
            }

            _spinner.Stop();
            _spinner.Destroy();
            TagStorage.Destroy("spinner");
        }
    }
}
