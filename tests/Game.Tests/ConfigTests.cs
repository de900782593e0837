/*
 * Opens the settings window from the footer gear and checks its toggles, renaming, Facebook attach
 * and language switch, both in the dumps and in the calls the server logged. Play.ServerLog
 * returns the logged calls as JSON text, so each check matches a call's name and its arguments
 * exactly. Lights counts green lights in a dump and is used to follow the toggle states.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class ConfigTests
    {
        /// <summary>
        /// The dots and brackets are escaped so the pattern matches the literal sprite name
        /// [ui.rating.greenlight].
        /// </summary>
        private static int Lights(string dump)
        {
            return Regex.Matches(dump, @"\[ui\.rating\.greenlight\]").Count;
        }

        /// <summary>
        /// Two toggle taps take the lights from 3 to 1. The login command before the Facebook tap
        /// supplies the token-42 that attachFacebook sends.
        /// </summary>
        [Fact]
        public void GearOpensConfigWhereTogglesNameLanguageAndSocialLoginWork()
        {
            var server = Play.Server();
            var d = Play.Dumps(Play.Run(server, "frames 600",
                "tap ui.settings.gear.small", "frames 30", "dump",
                "tap T_WND_CONFIG_NOTIFICATIONS", "frames 30", "tap T_WND_CONFIG_MUSIC", "frames 10", "dump",
                "tap T_BTN_CHANGE", "frames 10", "type Alice", "frames 10", "tap T_BTN_SAVE", "frames 90", "dump",
                "tap OK", "frames 10", "login token-42", "tap T_BTN_FACEBOOK", "frames 30",
                "tap T_BTN_LANGUAGE", "frames 10", "tap ui.settings.lang.ru", "frames 30", "dump"));
            Assert.Equal(4, d.Length);
            var log = Play.ServerLog(server);

            // The footer gear goes through MWindow.Config: the window's texts are in the object tree.
            foreach (var text in new[] { "T_WND_TITLE_CONFIG_MAIN", "T_WND_CONFIG_MUSIC", "T_WND_CONFIG_SOUND",
                         "T_WND_CONFIG_NOTIFICATIONS", "T_BTN_CHANGE", "T_BTN_LANGUAGE", "T_BTN_FACEBOOK", "Player" })
                Assert.Contains("\"" + text + "\"", d[0]);
            Assert.Equal(3, Lights(d[0]));

            // Turning notifications off is sent as notifyChange with global false.
            Assert.Contains("\"name\":\"notifyChange\",\"arguments\":{\"global\":false}", log);
            Assert.Equal(1, Lights(d[1]));

            Assert.Contains("\"name\":\"changeName\",\"arguments\":{\"name\":\"Alice\"}", log);
            Assert.Contains("\"T_NOTIFY_NAME_CHANGED\"", d[2]);
            Assert.Contains("\"Alice\"", d[2]);
            Assert.Contains("\"50\"", d[2]);
            Assert.DoesNotContain("\"100\"", d[2]);

            Assert.Contains("\"name\":\"attachFacebook\",\"arguments\":{\"accessToken\":\"token-42\"}", log);

            Assert.Contains("\"name\":\"changeLanguage\",\"arguments\":{\"lang\":\"ru\"}", log);
            // After the switch to ru the map label is in Russian, while both the main config
            // window and the language window stay open.
            Assert.Contains("\"Карта\"", d[3]);
            Assert.DoesNotContain("\"Map\"", d[3]);
            Assert.Contains("\"T_WND_TITLE_CONFIG_MAIN\"", d[3]);
            Assert.Contains("\"T_WND_TITLE_CONFIG_LANG\"", d[3]);
            Assert.Contains("[ui.settings.lang.ru]", d[3]);
        }

        /// <summary>
        /// Starts with 10 of item 2: two refused names, then a valid name whose save cannot be paid
        /// for.
        /// </summary>
        [Fact]
        public void BadOrShortNamesAreRefusedAndAnUnaffordableSaveAsksForGems()
        {
            var server = Play.Server(("GAME_SERVER_ITEMS", "[{\"typeId\":2,\"amount\":10}]"));
            var d = Play.Dumps(Play.Run(server, "frames 600",
                "tap ui.settings.gear.small", "frames 30", "tap T_BTN_CHANGE", "frames 10",
                "type B@d!", "frames 10", "dump",
                "tap OK", "frames 5", "tap Player", "frames 5", "type Al", "frames 10", "dump",
                "tap OK", "frames 5", "tap Player", "frames 5", "type Alice", "frames 10", "tap T_BTN_SAVE", "frames 10", "dump"));
            Assert.Equal(3, d.Length);

            // The first two dumps are the two refusals.
            foreach (var refused in d.Take(2))
            {
                Assert.Contains("\"T_NOTIFY_NAME_TITLE\"", refused);
                Assert.Contains("\"T_NOTIFY_NAME_ERROR\"", refused);
                // Each refused dump is checked for both typed names, so neither refusal may leave
                // its text showing.
                Assert.DoesNotContain("B@d!", refused);
                Assert.DoesNotContain("\"Al\"", refused);
                // Save stays off: the unchanged name leaves the dark button.
                Assert.Matches(@"\[ui\.btn\.dark\]\n.*""Player""", refused);
            }

            // Alice passes the name check, but 10 gems are not enough: the no-gems window opens
            // and the log holds no changeName call.
            Assert.Contains("\"Alice\"", d[2]);
            Assert.Contains("\"T_WND_TITLE_NORUBIES\"", d[2]);
            Assert.DoesNotContain("T_NOTIFY_NAME_CHANGED", d[2]);
            Assert.DoesNotContain("changeName", Play.ServerLog(server));
        }
    }
}
