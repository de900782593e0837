/*
 * Plays clan flows in the client against a game server and checks the names each dump lists:
 * finding and creating a clan, fort help, disbanding, previews, join requests, mail invitations,
 * kicking, and creates refused for a taken name or too little gold. Servers are seeded through
 * GAME_SERVER_ITEMS with item 3 at 500, 1000 or 50. OpenCreateTab and Create are shared command
 * prefixes, and a run built from Create alone yields a single dump.
 */
using System;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each test builds its own server with Play.Server; the mail test is the one that runs twice
    /// on the same server.
    /// </summary>
    public class ClanTests
    {
        /// <summary>
        /// A pair of environment variable name and value as Play.Server takes them; its item
        /// replaces the new player's item 3.
        /// </summary>
        private static readonly (string, string) Gold500 = ("GAME_SERVER_ITEMS", "[{\"typeId\":3,\"amount\":500}]");

        /// <summary>The active objects of each `dump`, in order.</summary>
        private static readonly string[] OpenCreateTab =
        {
            "frames 600", "tap Clans", "frames 60", "tap T_TAB_CLAN_CREATE", "frames 10"
        };

        /// <summary>
        /// Appends to OpenCreateTab the steps that fill the name and motto fields, tap create and
        /// take one dump.
        /// </summary>
        private static string[] Create(string name) =>
            OpenCreateTab.Concat(new[]
            {
                "tap T_WND_CLAN_PICK_NAME", "type " + name, "tap T_WND_CLAN_MOTTO", "type We sail", "frames 5",
                "tap T_BTN_CLAN_CREATE", "frames 60", "dump"
            }).ToArray();

        /// <summary>
        /// One run: the clan list, a refused name, creating Wolves, accepting and collecting help
        /// in the fort, then disbanding with two Yes taps.
        /// </summary>
        [Fact]
        public void FindCreateHelpAndDisband()
        {
            // After the refused name, OK closes the error and the name field is tapped again
            // before Wolves is typed. The first disband Yes comes 10 frames after the question and
            // the second after 2800 more frames, so only the second lands once the lock has
            // passed.
            var d = Play.Dumps(Play.Run(Play.Server(Gold500),
                "frames 600", "tap Clans", "frames 60", "dump",
                "tap T_TAB_CLAN_CREATE", "frames 10", "tap T_WND_CLAN_PICK_NAME", "type x!", "frames 5", "dump",
                "tap OK", "tap T_WND_CLAN_PICK_NAME", "type Wolves", "tap T_WND_CLAN_MOTTO", "type We sail",
                "frames 5", "tap T_BTN_CLAN_CREATE", "frames 60", "dump",
                "tap T_TAB_CLAN_FORT", "frames 30", "tap T_BTN_CLAN_HELP_ACCEPT", "frames 30", "dump",
                "tap T_BTN_CLAN_HELP_GET", "frames 10", "tap T_TAB_CLAN_CLAN0", "frames 10",
                "tap clan.icon.delete", "frames 10", "tap T_BTN_YES", "frames 10", "dump",
                "frames 2800", "tap T_BTN_YES", "frames 60", "dump"));

            Assert.Contains("\"T_WND_TITLE_CLAN\"", d[0]);
            Assert.Contains("\"T_WND_CLAN_RECOMMENDED\"", d[0]);
            Assert.Contains("\"Sharks\"", d[0]);
            // A name with a character outside the allowed ones is refused and not taken.
            Assert.Contains("\"T_WND_CLAN_WRONG_NAME\"", d[1]);
            Assert.Contains("\"T_WND_CLAN_PICK_NAME\"", d[1]);
            Assert.DoesNotContain("\"x!\"", d[1]);
            Assert.Contains("\"T_TAB_CLAN_CLAN0\"", d[2]);
            Assert.Contains("\"Wolves\"", d[2]);
            Assert.Contains("\"We sail\"", d[2]);
            // "1/20" means the creator is the only member of the new clan.
            Assert.Contains("\"1/20\"", d[2]);
            Assert.Contains("[ui.rating.you]", d[2]);
            // "400" is checked against the 500 of item 3 the player starts with; a create refused
            // for a taken name still shows "500".
            Assert.Contains("\"400\"", d[2]);
            Assert.Contains("\"T_WND_CLAN_REWARD\"", d[3]);
            Assert.Contains("\"10\"", d[3]);
            Assert.Contains("\"40\"", d[3]);
            // Yes stays locked for 10 s: the first tap leaves the question open.
            Assert.Contains("\"T_WND_CLAN_SURE_DISBAND\"", d[4]);
            Assert.DoesNotContain("\"T_WND_CLAN_SURE_DISBAND\"", d[5]);
            Assert.Contains("\"T_TAB_CLAN_ENTER\"", d[5]);
        }

        /// <summary>
        /// Opens Sharks from the clan list and sends a join request; the dark button is absent
        /// before the request and present after it.
        /// </summary>
        [Fact]
        public void PreviewListsMembersAndJoinRequestLocksTheButton()
        {
            var d = Play.Dumps(Play.Run(Play.Server(Gold500),
                "frames 600", "tap Clans", "frames 60", "tap Sharks", "frames 30", "dump",
                "tap T_BTN_CLAN_JOIN_OPEN", "frames 30", "dump"));

            Assert.Contains("\"We bite first\"", d[0]);
            Assert.Contains("\"Bob\"", d[0]);
            Assert.Contains("\"Ann\"", d[0]);
            Assert.DoesNotContain("[ui.btn.dark]", d[0]);
            // Nobody joins by the request; the button locks.
            Assert.Contains("[ui.btn.dark]", d[1]);
            Assert.DoesNotContain("\"T_TAB_CLAN_FORT\"", d[1]);
        }

        /// <summary>
        /// Two runs on one server: the first accepts an invitation from the mail and lands in that
        /// clan, and the second creates Otters, accepts Ann's request, then kicks her.
        /// </summary>
        [Fact]
        public void MailAcceptJoinsTheClanOrTakesTheUserInWhoCanBeKicked()
        {
            // A server of its own: Ann leaves Sharks here.
            var server = Play.Server(("GAME_SERVER_ITEMS", "[{\"typeId\":3,\"amount\":1000}]"));
            // Mail puts the steps that open the journal on its mail tab in front of the given
            // steps, so both runs reach the mail the same way.
            string[] Mail(params string[] then) =>
                new[] { "tap Journal", "frames 30", "tap T_TAB_MAIL", "frames 30" }.Concat(then).ToArray();

            // The second Accept is the Sea Wolves' invitation.
            var joined = Play.Dumps(Play.Run(server, new[] { "frames 600" }.Concat(Mail("tap T_BTN_CLAN_REQUEST_ACCEPT #2",
                "frames 60", "tap splash.btn.close", "frames 10", "tap Clans", "frames 60", "dump")).ToArray()))[0];
            Assert.Contains("\"Sea Wolves\"", joined);
            // "2/20" counts the joining player among the members.
            Assert.Contains("\"2/20\"", joined);
            Assert.Contains("\"T_TAB_CLAN_FORT\"", joined);

            // Ann's request, accepted from her profile, puts her among the members; the kick takes her out.
            var d = Play.Dumps(Play.Run(server, Create("Otters").Concat(new[] { "tap splash.btn.close", "frames 10" })
                .Concat(Mail("tap T_BTN_CLAN_REQUEST_ACCEPT", "frames 60", "tap T_BTN_CLAN_ACTION_ACCEPT", "frames 60",
                    "tap splash.btn.close", "frames 10", "tap Clans", "frames 60", "dump",
                    "tap Ann", "frames 30", "tap T_BTN_CLAN_ACTION_KICK", "frames 2800", "tap T_BTN_YES", "frames 60", "dump"))
                .ToArray()));
            // The creator plus Ann gives "2/20"; after the kick, with its Yes tapped only after
            // 2800 frames, the count falls back to "1/20".
            Assert.Contains("\"Ann\"", d[1]);
            Assert.Contains("\"2/20\"", d[1]);
            Assert.DoesNotContain("\"Ann\"", d[2]);
            Assert.Contains("\"1/20\"", d[2]);
        }

        /// <summary>
        /// Sharks is already in the clan list that FindCreateHelpAndDisband sees, so creating a
        /// clan with that name is refused.
        /// </summary>
        [Fact]
        public void CreateRefusedForTakenNameOrShortGold()
        {
            var taken = Play.Dumps(Play.Run(Play.Server(Gold500), Create("Sharks")))[0];
            Assert.Contains("\"T_ERROR_ALLIANCE_NAME_TAKEN\"", taken);
            // The starting 500 of item 3 is still shown after the refusal.
            Assert.Contains("\"500\"", taken);
            Assert.DoesNotContain("\"T_TAB_CLAN_FORT\"", taken);

            // Short of gold the client opens the shop and sends nothing.
            var poor = Play.Dumps(Play.Run(Play.Server(("GAME_SERVER_ITEMS", "[{\"typeId\":3,\"amount\":50}]")), Create("Otters")))[0];
            Assert.Contains("\"T_TAB_LAWKA\"", poor);
            Assert.DoesNotContain("\"T_TAB_CLAN_FORT\"", poor);
        }
    }
}
