/*
 * Checks the quest windows through scripted client runs: the daily bonus that opens by itself,
 * completing a ready quest with its level-up, and daily chests that preview when locked and pay
 * when ready. Server overrides set the bonus, item and daily-quest state, and each reward is
 * traced through the header figures that Header reads from a dump.
 */
using System;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Header cuts a dump from the last [ui.bar.light] onwards, keeps the lines holding a quote,
    /// takes the text between the first two quotes of each and returns the first four; ShopTests
    /// imports it statically.
    /// </summary>
    public class QuestsTests
    {
        /// <summary>The header's texts: level, gems, gold, food (they follow its last bar).</summary>
        internal static string[] Header(string dump) =>
            dump.Substring(dump.LastIndexOf("[ui.bar.light]", StringComparison.Ordinal)).Split('\n')
                .Where(l => l.Contains('"')).Select(l => l.Split('"')[1]).Take(4).ToArray();

        [Fact]
        public void BonusOpensByItselfAndAReadyQuestCompletesWithALevelUp()
        {
            // todayFarmed false leaves today's bonus untaken, so the quest window opens at start;
            // item 710 is given with state 3 and progress 1, and it is the quest the run
            // completes.
            var server = Play.Server(("GAME_SERVER_DAILY_BONUS", "{\"todayFarmed\":false}"),
                ("GAME_SERVER_ITEMS", "[{\"typeId\":710,\"state\":3,\"progress\":1}]"));
            var d = Play.Dumps(Play.Run(server, "frames 1500", "dump",
                "tap T_BTN_QUEST_TAKE", "frames 150", "dump",
                "tap T_TAB_QUESTS_MAIN", "frames 30", "tap ui.btn.down", "frames 10",
                "tap T_BTN_QUEST_COMPLETE", "frames 150", "dump",
                "tap OK", "frames 150", "dump"));

            // Four dump commands give four dumps; this check guards the indexes below.
            Assert.Equal(4, d.Length);
            Assert.Contains("\"T_WND_TITLE_QUESTS\"", d[0]);
            Assert.Contains("\"T_WND_QUEST_DAY{28}\"", d[0]);
            Assert.Contains("\"T_BTN_QUEST_TAKE\"", d[0]);
            Assert.DoesNotContain("[mission.marker.check]", d[0]);

            // Day 1 is ticked, the timer replaces the button, the reward (100 gold) is in the header.
            Assert.Contains("\"T_WND_QUEST_NEXT_REWARD\"", d[1]);
            Assert.DoesNotContain("\"T_BTN_QUEST_TAKE\"", d[1]);
            Assert.Contains("[mission.marker.check]", d[1]);
            // Index 2 is gold: 2000 at start plus the 100 reward reads 2100.
            Assert.Equal("2100", Header(d[1])[2]);

            Assert.Contains("\"T_WND_TITLE_AHOY_QUEST\"", d[2]);
            Assert.Contains("\"T_ITEM_3_NAME\"", d[2]);

            Assert.Contains("\"T_WND_TITLE_AHOY_PLAYER_LEVELUP\"", d[3]);
            // After the level-up the quest item's name is gone and the level reads 3, one above
            // the 2 that the chest test's header shows at start.
            Assert.DoesNotContain("\"T_ITEM_710_NAME\"", d[3]);
            Assert.Equal("3", Header(d[3])[0]);
        }

        [Fact]
        public void ChestsPreviewWhenLockedAndPayWhenReady_BonusTakenShowsOnlyTheTimer()
        {
            // Three daily quests, chest flags 1,0,0 and a 5-gem reward set the daily state; in the
            // run the green chest pays and the blue one only previews.
            var server = Play.Server(("GAME_SERVER_DAILY_QUEST",
                "{\"dailyQuests\":[{\"id\":1,\"progress\":3},{\"id\":2,\"progress\":1},{\"id\":3,\"progress\":0}]," +
                "\"chests\":[1,0,0],\"rewards\":[{\"typeId\":2,\"amount\":5}]}"));
            var d = Play.Dumps(Play.Run(server, "frames 1500", "dump",
                "tap quests", "frames 30",
                "tap ui.daily.blue.chest.close", "frames 30", "dump",
                "tap T_BTN_CONTINUE", "frames 10",
                "tap ui.daily.green.chest.close", "frames 150", "dump",
                "tap OK", "frames 10",
                "tap T_TAB_QUESTS_DAILY_BONUS", "frames 30", "dump"));

            // Today's bonus is taken: nothing opens by itself.
            Assert.DoesNotContain("\"T_WND_TITLE_QUESTS\"", d[0]);

            // A locked chest only previews its rewards: no request, the gold stays.
            Assert.Contains("\"T_WND_TITLE_QUEST_CHEST_BLUE\"", d[1]);
            Assert.Contains("[ui.daily.chestglow]", d[1]);
            // Gold still reads the starting 2000, since a preview sends nothing.
            Assert.Equal("2000", Header(d[1])[2]);

            // The glowing chest pays (100 gold by level, 5 gems of its own) and opens.
            Assert.Contains("\"T_WND_TITLE_AHOY_QUEST\"", d[2]);
            Assert.Contains("\"T_ITEM_2_NAME\"", d[2]);
            Assert.Contains("[ui.daily.green.chest.open]", d[2]);
            Assert.DoesNotContain("[ui.daily.chestglow]", d[2]);
            // Level, gems and gold: gems 100 + 5 = 105 and gold 2000 + 100 = 2100.
            Assert.Equal(new[] { "2", "105", "2100" }, Header(d[2]).Take(3));

            // Once the bonus is taken, the bonus tab shows the next-reward timer in place of the
            // take button.
            Assert.Contains("\"T_WND_QUEST_NEXT_REWARD\"", d[3]);
            Assert.DoesNotContain("\"T_BTN_QUEST_TAKE\"", d[3]);
        }
    }
}
