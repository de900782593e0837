/*
 * Applies the same single-slot pattern to the header. Each method supplies a header pane, and the
 * Current setter destroys the old one before adding the new one to the UI root.
 */
using System.Collections.Generic;
using library.item.libraryItem.missionGoals;
using ui.layout;
using ui.x;
using ui.x.iface;

namespace ui.managers
{
    public static class MHeader
    {
        private static IObj _current;

        private static IObj Current
        {
            set
            {
                if (_current != null)
                {
                    _current.Destroy();
                }

                _current = value;
                UiRoot.Add(value);
            }
        }

        public static void Default()
        {
            Current = HeaderUi.Default();
        }

        public static void Arena()
        {
            Current = HeaderUi.Arena();
        }

        public static void MissionPreview(List<MissionGoal> goals)
        {
            Current = HeaderUi.MissionPreview(goals);
        }

        /// <summary>
        /// The caller builds this pane, but it is destroyed here by the next assignment.
        /// </summary>
        public static void Coregame(IObj content)
        {
            Current = content;
        }
    }
}
