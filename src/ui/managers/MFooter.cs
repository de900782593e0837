/*
 * Keeps a single footer pane on the UI root. Each public method builds the pane for a screen and
 * assigns it to Current, whose setter destroys the previous pane before adding the new one.
 */
using ui.layout;
using ui.layout.core;
using ui.x;
using ui.x.iface;

namespace ui.managers
{
    public static class MFooter
    {
        private static IObj _current;

        private static IObj Current
        {
            set
            {
                // Skips the destroy on the first assignment, when no pane has been stored yet.
                if (_current != null)
                {
                    _current.Destroy();
                }

                _current = value;
                UiRoot.Add(value);
            }
        }

        public static void Navigation(NavigationKind kind)
        {
            Current = NavigationUi.NavPanel(kind);
        }

        public static void CoregameFooter(CoreFooter footer, coregame.ICoreEngine engine)
        {
            Current = footer.GetPane(engine);
        }

        public static void PvpFooter(PvpFooter footer)
        {
            Current = footer.GetPane();
        }

        public static void MissionPreview()
        {
            Current = MissionPreviewFooter.GetPane();
        }
    }
}
