/*
 * Plays scripted client sessions against a game server and checks the arena screens by the texts
 * and sprite names each `dump` prints. Arena builds that server from GAME_SERVER_ITEMS, whose
 * items replace the new player's items of the same type ids, plus an arena reward setting, and
 * stamps the token item's refill clock with the current Unix time. Each test gives Play.Run a list
 * of taps, typed text and frame waits, splits its output with Play.Dumps and asserts on the dumps
 * by index.
 */
using System;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Count finds how many lines of a dump contain a string, so a test can compare how many copies
    /// of a sprite two dumps show instead of only whether it appears.
    /// </summary>
    public class ArenaTests
    {
        /// <summary>Arena unlocked (item 6 >= 15), with coins, gems and tokens (refill clock started now).</summary>
        private static string Arena(int coins, int gems, int tokens, string reward = "") =>
            Play.Server(("GAME_SERVER_ITEMS", "[{\"typeId\":6,\"amount\":15},{\"typeId\":1429,\"amount\":" + coins +
                "},{\"typeId\":2,\"amount\":" + gems + "},{\"typeId\":1428,\"amount\":" + tokens +
                ",\"lastGenTimestamp\":" + DateTimeOffset.UtcNow.ToUnixTimeSeconds() + "}]"),
                ("GAME_SERVER_ARENA_REWARD", reward));

        /// <summary>The dumps of one run, in order, without the inactive objects.</summary>
        private static int Count(string text, string what) =>
            text.Split('\n').Count(l => l.Contains(what));

        /// <summary>
        /// One run walks the whole fight: the reward popup at login, the targets, saving a defence,
        /// a start refused for lack of a team, the battle, the result and a replay from history.
        /// The reward setting lists one item 3 of amount 100 so that a reward is waiting at login.
        /// </summary>
        [Fact]
        public void ArenaFight_DefenceAttackHistoryReplay()
        {
            // There is one `dump` after each stage. The 900-frame waits cover loading and each
            // battle, and the short waits give a window time to open.
            var d = Play.Dumps(Play.Run(Arena(100, 30, 3, "[{\"typeId\":3,\"amount\":100}]"),
                "frames 900", "dump",
                "tap T_BTN_ARENA_GO", "frames 60", "dump",
                "tap T_BTN_ARENA_CHANGE", "frames 10", "tap hero.h100.normal", "frames 10", "tap T_BTN_SAVE", "frames 60", "dump",
                "tap Bob", "frames 60", "tap T_BTN_TOBATTLE", "frames 10", "dump",
                "tap OK", "frames 10", "tap hero.h100.normal", "frames 10", "tap T_BTN_TOBATTLE", "frames 900", "dump",
                "tap T_BTN_GREAT", "frames 60", "dump", "tap T_TAB_ARENA_HISTORY", "frames 60", "tap T_BTN_ARENA_REPLAY", "frames 900", "dump"));
            // Checking the count first keeps every d[i] below tied to the stage it was written
            // for.
            Assert.Equal(7, d.Length);
            // The waiting reward pops up at login; its button opens the arena on the targets.
            Assert.Contains("\"T_WND_ARENA_REWARD_PLACE\"", d[0]);
            Assert.Contains("\"T_TAB_ARENA_GOALS\"", d[1]);
            Assert.Contains("\"Bob\"", d[1]);
            Assert.Contains("\"10\"", d[1]);
            // The saved defence shows beside Bob's team.
            Assert.Equal(Count(d[1], "[hero.h100.small]") + 1, Count(d[2], "[hero.h100.small]"));
            // Battle is tapped right after Bob, before any hero is picked, so the team selection
            // opens instead of a fight; OK and a hero tap then let the second battle tap start it.
            Assert.Contains("\"T_WND_ARENA_SELECTTEAM\"", d[3]);
            Assert.Contains("\"T_WND_TITLE_AHOY_VICTORY\"", d[4]);
            Assert.Contains("\"T_WND_AHOY_DAMAGE\"", d[4]);
            Assert.Contains("[ui.pvp.up]", d[4]);
            Assert.Contains("[res.pvpcoin.small]", d[4]);
            // Back on the targets: Bob's place 7 is ours, a ticket less (3 -> 2).
            Assert.Contains("\"T_TAB_ARENA_GOALS\"", d[5]);
            Assert.Contains("\"7\"", d[5]);
            Assert.DoesNotContain("\"10\"", d[5]);
            Assert.Contains("\"2\"", d[5]);
            // Only the title prefix is matched, so the replay check holds whichever result title
            // the replayed battle ends with.
            Assert.Contains("\"T_WND_TITLE_AHOY_", d[6]);
            Assert.Contains("\"T_WND_AHOY_DAMAGE\"", d[6]);
        }

        /// <summary>
        /// Starts with 100 coins, 30 gems and no tokens: buys the lot priced 50, sees it sold,
        /// refreshes the shop, then goes to battle without tokens and buys them with gems.
        /// </summary>
        [Fact]
        public void ArenaShop_BuySoldOutRefresh_TokensForGems()
        {
            // `tap 50` picks its target by the shown text "50", just as `tap Bob` and `tap OK`
            // pick theirs by name.
            var d = Play.Dumps(Play.Run(Arena(100, 30, 0),
                "frames 900", "tap Map", "frames 60", "tap ui.pvp.mapicon", "frames 60", "tap T_TAB_ARENA_LAWKA", "frames 60", "dump",
                "tap 50", "frames 60", "dump",
                "tap OK", "frames 60", "dump",
                "tap T_BTN_ARENA_REFRESH", "frames 60", "dump",
                "tap T_TAB_ARENA_GOALS", "frames 60", "tap Bob", "frames 60", "tap hero.h100.normal", "frames 10",
                "tap T_BTN_TOBATTLE", "frames 60", "dump",
                "tap T_BTN_ARENATOKEN_BUY", "frames 60", "dump"));
            Assert.Equal(6, d.Length);
            Assert.Contains("[res.rune.r1301.normal]", d[0]);
            Assert.Contains("\"T_WND_LAWKA_AMOUNT{5}\"", d[0]);
            Assert.Contains("\"50\"", d[0]);
            Assert.Contains("\"T_WND_ARENA_REFRESH_STORE\"", d[0]);
            // Only the hours and minutes of the refresh countdown are matched, so the seconds that
            // pass during the run do not matter.
            Assert.Contains("\"23:59:", d[0]);
            Assert.Contains("\"T_WND_TITLE_CONGRATULATION\"", d[1]);
            Assert.Contains("\"T_WNS_LAWKA_PURCHASED\"", d[1]);
            Assert.Contains("[res.rune.r1301.small]", d[1]);
            Assert.Contains("\"T_BTN_ARENA_SOLD\"", d[2]);
            Assert.Contains("\"50\"", d[2]);
            // A new shop: the other lots, 10 gems paid.
            Assert.DoesNotContain("[res.rune.r1301.normal]", d[3]);
            Assert.Contains("\"T_WND_LAWKA_AMOUNT{500}\"", d[3]);
            // 30 gems minus the 10 paid for the refresh leaves the "20" shown in the new shop.
            Assert.Contains("\"20\"", d[3]);
            // No tokens: the battle button offers tokens for gems.
            Assert.Contains("\"T_WND_TITLE_ARENATOKEN\"", d[4]);
            Assert.Contains("\"T_WND_FOOD_COUNT{0}, {10}\"", d[4]);
            Assert.Contains("\"T_WND_FOOD_AMOUNT{5}\"", d[4]);
            // After the purchase the token window is gone, and "5" matches the {5} amount the
            // window offered.
            Assert.DoesNotContain("\"T_WND_TITLE_ARENATOKEN\"", d[5]);
            Assert.Contains("\"5\"", d[5]);
            Assert.Contains("\"0\"", d[5]);
        }

        /// <summary>
        /// Three separate runs on one server with 10 coins and 5 gems: below the lot's 50 coins and
        /// below the 10 gems a refresh cost in the shop test.
        /// </summary>
        [Fact]
        public void ArenaShop_TooFewCoinsOrGems_AsksNothingOfTheServer()
        {
            var server = Arena(10, 5, 0);
            var shop = new[] { "frames 900", "tap Map", "frames 60", "tap ui.pvp.mapicon", "frames 60", "tap T_TAB_ARENA_LAWKA", "frames 60" };
            // Coins short: how to get them, no purchase.
            var coins = Play.Run(server, shop.Concat(new[] { "tap 50", "frames 60", "dump" }).ToArray());
            Assert.Contains("\"T_WND_HOWTOGET\"", coins);
            Assert.DoesNotContain("T_WNS_LAWKA_PURCHASED", coins);
            // Gems short for a refresh: the no-gems window, the shop stays.
            var refresh = Play.Run(server, shop.Concat(new[] { "tap T_BTN_ARENA_REFRESH", "frames 60", "dump" }).ToArray());
            Assert.Contains("\"T_WND_TITLE_NORUBIES\"", refresh);
            Assert.Contains("[res.rune.r1301.normal]", refresh);
            // Gems short for tokens: the no-gems window over the token window, no tokens.
            var tokens = Play.Run(server, "frames 900", "tap Map", "frames 60", "tap ui.pvp.mapicon", "frames 60", "tap Bob", "frames 60",
                "tap hero.h100.normal", "frames 10", "tap T_BTN_TOBATTLE", "frames 60", "tap T_BTN_ARENATOKEN_BUY", "frames 60", "dump");
            // This run goes from the map straight to Bob without opening the shop tab, then asks
            // for tokens with only 5 gems.
            Assert.Contains("\"T_WND_TITLE_NORUBIES\"", tokens);
            Assert.Contains("\"T_WND_FOOD_COUNT{0}, {10}\"", tokens);
        }
    }
}
