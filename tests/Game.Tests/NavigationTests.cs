/*
 * Walks the top-level screens through the player process and checks each dump's active lines. It
 * follows the village, the map, a stage's region and the way back, with and without a waiting
 * arena reward.
 */
using System;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class NavigationTests
    {
        [Fact]
        public void LoginPopupThenVillageStageMapRegionAndBack()
        {
            // A seeded arena reward of 100 gold makes the login popup show with its reward place
            // and the 100 amount.
            var server = Play.Server(("GAME_SERVER_ARENA_REWARD", "[{\"typeId\":3,\"amount\":100}]"));
            var d = Play.Dumps(Play.Run(server, "frames 600", "dump",
                "tap splash.btn.close", "frames 30", "dump",
                "tap Map", "frames 30", "dump",
                "tap T_ITEM_201_NAME", "frames 30", "dump",
                "tap ui.nav.map", "frames 30", "dump",
                "tap Village", "frames 30", "dump"));
            Assert.Equal(6, d.Length);

            Assert.Contains("\"T_BTN_SHIP_UPGRADE\"", d[0]);
            Assert.Contains("\"2\"", d[0]);
            Assert.Contains("\"T_WND_ARENA_REWARD_PLACE\"", d[0]);
            Assert.Contains("\"100\"", d[0]);

            Assert.DoesNotContain("T_WND_ARENA_REWARD_PLACE", d[1]);
            Assert.DoesNotContain("splash.btn.close", d[1]);
            // Closing the popup removes it and its close button, and the village's Map button is
            // visible again.
            Assert.Contains("\"Map\"", d[1]);

            Assert.Contains("\"T_ITEM_201_NAME\"", d[2]);
            Assert.Contains("\"T_ITEM_202_NAME\"", d[2]);
            Assert.Contains("\"Village\"", d[2]);
            // On the map the village's Map button and ship upgrade are gone, and a Village button
            // leads back.
            Assert.DoesNotContain("\"Map\"", d[2]);
            Assert.DoesNotContain("T_BTN_SHIP_UPGRADE", d[2]);

            // Tapping stage 201 opens its region, and the other stage's name leaves the screen.
            Assert.Contains("\"T_ITEM_11_NAME\"", d[3]);
            Assert.DoesNotContain("T_ITEM_202_NAME", d[3]);

            Assert.Contains("\"T_ITEM_202_NAME\"", d[4]);
            Assert.DoesNotContain("T_ITEM_11_NAME", d[4]);

            Assert.Contains("\"T_BTN_SHIP_UPGRADE\"", d[5]);
            Assert.Contains("\"Map\"", d[5]);
        }

        [Fact]
        public void LockedArenaAndLockedStageOpenTheirWindowsOnly()
        {
            // A default server seeds no reward, so no popup appears and the taps go straight to
            // the map.
            var d = Play.Dumps(Play.Run(Play.Server(), "frames 600", "dump",
                "tap map", "frames 30",
                "tap T_WND_TITLE_ARENA", "frames 10", "dump",
                "tap OK", "frames 10", "dump",
                "tap T_ITEM_202_NAME", "frames 10", "dump"));
            Assert.Equal(4, d.Length);

            // No reward waiting, no bonus to farm: no login popup.
            Assert.DoesNotContain("T_WND_ARENA_REWARD_PLACE", d[0]);
            Assert.DoesNotContain("splash.btn.close", d[0]);

            Assert.Contains("\"T_WND_ARENA_UNAVAILABLE\"", d[1]);
            Assert.Contains("\"OK\"", d[1]);
            Assert.DoesNotContain("T_WND_ARENA_INFO", d[1]);

            Assert.DoesNotContain("T_WND_ARENA_UNAVAILABLE", d[2]);
            Assert.Contains("\"T_ITEM_201_NAME\"", d[2]);

            // Stage 202 is locked, so the tap opens the restore window with its fragments image,
            // and no region opens.
            Assert.Contains("\"T_WND_STAGE_RESTORE\"", d[3]);
            Assert.Contains("\"T_BTN_STAGE_RESTORE\"", d[3]);
            Assert.Contains("[mission.fragments.s202.back]", d[3]);
            Assert.DoesNotContain("T_ITEM_11_NAME", d[3]);
        }
    }
}
