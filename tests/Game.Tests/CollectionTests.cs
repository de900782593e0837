/*
 * Checks collection upgrades in the client: one part, then the ship's next level, and the refusal
 * when gold is short. Servers are seeded through GAME_SERVER_ITEMS with item 3 and item 300. The
 * upgrade run dumps after each step and asserts by index, and the short-gold test also reads
 * Play.ServerLog to show that no collectionUpgrade request was sent.
 */
using Xunit;

namespace Game.Tests
{
    public class CollectionTests
    {
        /// <summary>
        /// Worked gold: 1200 minus the part's 50 leaves the "1150" in d[2], and then minus the
        /// ship's 1000 leaves the "150" in d[5]. The 2 of item 300 exactly cover the part's need.
        /// </summary>
        [Fact]
        public void UpgradeAPartThenTheShip()
        {
            // Collection 700 (ship 1's one part): level 1 costs 50 gold and 2 of resource 300, gives bonus 45 +5.
            // The ship (collection 609) level 2 costs 1000 gold.
            var server = Play.Server(("GAME_SERVER_ITEMS", "[{\"typeId\":3,\"amount\":1200},{\"typeId\":300,\"amount\":2}]"));
            var d = Play.Dumps(Play.Run(server, "frames 600",
                "tap T_ITEM_SHIP_NAME_1", "frames 5", "tap T_ITEM_700_NAME", "frames 10", "dump",
                "tap col_btn_upgrade", "frames 100", "dump",
                "tap ok", "frames 100", "dump",
                "tap main_button", "frames 10", "dump",
                "tap T_TAB_UPGRADE", "frames 5", "dump",
                "tap T_BTN_SHIP_NEXT", "frames 100", "dump"));
            Assert.Equal(6, d.Length);

            Assert.Contains("\"T_WND_COLLECTION_UPGRADE_REQUIRES\"", d[0]);
            // The requirements window shows the bonus both at its current {0} and at the {5} the
            // level adds.
            Assert.Contains("\"T_ITEM_BONUS_45_EXTRAVALUE{0}\"", d[0]);
            Assert.Contains("\"T_ITEM_BONUS_45_EXTRAVALUE{5}\"", d[0]);
            Assert.Contains("[res.plank.small]", d[0]);
            Assert.Contains("\"50\"", d[0]);

            Assert.Contains("\"T_WND_TITLE_AHOY_700_LEVELUP\"", d[1]);
            Assert.Contains("\"T_ITEM_BONUS_45_VALUE{5}\"", d[1]);

            Assert.DoesNotContain("T_WND_TITLE_AHOY_700_LEVELUP", d[2]);
            Assert.Contains("[village.ship._700x1]", d[2]);
            Assert.Contains("\"1150\"", d[2]);

            Assert.Contains("\"T_WND_COLLECTION_BONUSES_CURRENT\"", d[3]);
            Assert.Contains("\"T_ITEM_BONUS_45_VALUE{5}\"", d[3]);

            // "1/1" shows that the ship's single part has been upgraded.
            Assert.Contains("\"1/1\"", d[4]);
            Assert.Contains("\"T_BTN_SHIP_NEXT\"", d[4]);

            Assert.Contains("\"T_WND_TITLE_CONGRATULATION\"", d[5]);
            Assert.Contains("\"T_ITEM_SHIP_NAME_2\"", d[5]);
            Assert.Contains("\"150\"", d[5]);
        }

        /// <summary>
        /// 10 gold against a cost of 50: the required window shows both numbers and offers to buy
        /// gold.
        /// </summary>
        [Fact]
        public void ShortOfGoldShowsWhereToGetAndSendsNothing()
        {
            var server = Play.Server(("GAME_SERVER_ITEMS", "[{\"typeId\":3,\"amount\":10},{\"typeId\":300,\"amount\":2}]"));
            var d = Play.Dumps(Play.Run(server, "frames 600",
                "tap T_ITEM_SHIP_NAME_1", "frames 5", "tap T_ITEM_700_NAME", "frames 10",
                "tap T_BTN_IMPROVE", "frames 10", "dump"));

            Assert.Contains("\"T_WND_REQUIRED\"", d[0]);
            Assert.Contains("\"10\"", d[0]);
            Assert.Contains("\"50\"", d[0]);
            Assert.Contains("\"T_WND_HOWTOGET_BUYGOLD\"", d[0]);
            // No collectionUpgrade call in the server log means the refusal happened in the
            // client.
            Assert.DoesNotContain("collectionUpgrade", Play.ServerLog(server));
        }
    }
}
