/*
 * Switches the main screen area between the village, the maps, the core game and the preloader. It
 * uses the same destroy-then-add Current setter as the header and footer managers. Every switch
 * clears the village parallax first, and all but the preloader also choose background audio.
 * FixIphoneX separately covers the screen's unsafe top and bottom areas with black bars.
 */
using system.localization;
using system.sound;
using ui.layout;
using ui.managers.spam;
using ui.x;
using ui.x.iface;
using ui.x.prop;
using UnityEngine;

namespace ui.managers
{
    public static class MMain
    {
        /// <summary>
        /// LastRegion reads this value. While it is zero, LastRegion shows the stage map instead of
        /// a region.
        /// </summary>
        public static int LastStageId = 0;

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

        /// <summary>
        /// Only this method sets InVillage to true. The map methods set it to false, and Coregame
        /// and Preloader leave it unchanged.
        /// </summary>
        public static void Village()
        {
            VillageUi.ClearParallax();
            Current = VillageUi.VillagePane();
            _inVillage = true;
            Audio.Main();
            Audio.Seagull();
        }

        public static void StageMap()
        {
            VillageUi.ClearParallax();
            Current = MapUi.Stage();
            _inVillage = false;
            Audio.Main();
            Audio.Seagull();
        }

        public static void RegionMap(int stageId)
        {
            VillageUi.ClearParallax();
            Current = MapUi.Region(stageId);
            _inVillage = false;
            Audio.Main();
            // Stage 11 plays the jungle ambience instead of the seagull sound.
            if (stageId == 11)
            {
                Audio.Jungle();
            }
            else
            {
                Audio.Seagull();
            }
        }

        public static void LastRegion()
        {
            VillageUi.ClearParallax();

            if (LastStageId != 0)
            {
                RegionMap(LastStageId);
            }
            else
            {
                StageMap();
            }
        }

        public static void Coregame(IObj pane)
        {
            // Stops the spam manager before the game pane appears; nothing in this class starts it
            // again.
            SpamManager.Stop();
            VillageUi.ClearParallax();
            Current = pane;
            Audio.GamePlay();
        }

        public static void Preloader(Prop<double> progress, Prop<L> message)
        {
            VillageUi.ClearParallax();
            Current = layout.windows.Preloader.Pane(progress, message);
        }

        public static void FixIphoneX()
        {
            // Runs only when the safe area is shorter than the screen. The top bar covers the
            // height above safeArea.yMax and the bottom bar the height below safeArea.yMin, each
            // converted to layout units plus 2. Example: a 2436-pixel screen with a safe area from
            // 102 to 2358 gives 78 real pixels on top and 102 at the bottom before conversion.
            if (Screen.height != Screen.safeArea.height)
            {
                var topHeight = (double) x.support.U.FromReal(Screen.height - Screen.safeArea.yMax) + 2;
                var top = X.ImgSlicedFixed(
                    "splash.white_pixel",
                    Screen.width, topHeight, 0, 0, 0, 0,
                    ui.q.types.Anchor.MiddleTop,
                    0, 0, 1, 1, 10000
                );
                top.Color = new Color32(0, 0, 0, 255);

                var bottomHeight = (double) x.support.U.FromReal(Screen.safeArea.yMin) + 2;
                var bot = X.ImgSlicedFixed(
                    "splash.white_pixel",
                    Screen.width, bottomHeight, 0, 0, 0, 0,
                    ui.q.types.Anchor.MiddleBottom,
                    0, 0, 1, 1, 10000
                );
                bot.Color = new Color32(0, 0, 0, 255);

                UiRoot.Add(top);
                UiRoot.Add(bot);
            }
        }

        public static bool InVillage => _inVillage;
        private static bool _inVillage = true;
    }
}
