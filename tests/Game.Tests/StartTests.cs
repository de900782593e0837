/*
 * Checks start-up outcomes: a normal load into the village, the network error window with a
 * restart button when no game server answers, and the update-required window when the server
 * forces an update.
 */
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void SplashLoadsIntoTheVillage()
        {
            var output = Play.Run(Play.Server(), "frames 600", "dump");
            Assert.Contains("\"Map\"", output);
            Assert.Contains("[ui.nav.map]", output);
            Assert.Contains("[res.playerlevel.header]", output);
            Assert.DoesNotContain("T_LOADER_", output);
        }

        [Fact]
        public void StartFailuresShowTheirWindows()
        {
            // The client is pointed at local port 9, where no game server runs, and given 900
            // frames for the error window to show.
            var down = Play.Run("http://127.0.0.1:9", "frames 900", "dump");
            Assert.Contains("\"T_WND_TITLE_ERROR\"", down);
            Assert.Contains("\"T_ERROR_MSG_NETWORK\"", down);
            Assert.Contains("\"T_BTN_ERROR_RESTART\"", down);

            var old = Play.Run(Play.Server(("GAME_SERVER_FORCE_UPDATE", "1")), "frames 600", "dump");
            Assert.Contains("\"T_WND_TITLE_UPDATE_REQUIRED\"", old);
        }
    }
}
