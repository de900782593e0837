/*
 * Exercises the gem shop tab through scripted runs: a lot bought with gems, food bought from the
 * header's plus, too few gems and an unpaid store purchase, and a gem box that previews and then
 * pays. Header, imported statically from QuestsTests, gives the level, gems, gold and food texts,
 * so the gem and gold counts can be traced from dump to dump.
 */
using System.Linq;
using Xunit;
using static Game.Tests.QuestsTests;

namespace Game.Tests
{
    public class ShopTests
    {
        [Fact]
        public void ALotIsBoughtWithGems_FoodWithGemsFromTheHeader()
        {
            // Buttons are tapped by their texts: "50" is the price of the 10-item lot, and OK
            // dismisses the congratulation before the plus opens the food window.
            var d = Play.Dumps(Play.Run(Play.Server(), "frames 1500",
                "tap team", "frames 30", "tap T_TAB_LAWKA", "frames 30", "dump",
                "tap 50", "frames 150", "dump",
                "tap OK", "frames 10", "tap ui.btn.plus", "frames 30", "dump",
                "tap T_BTN_FOOD_BUY", "frames 150", "dump"));

            Assert.Contains("\"T_WND_LAWKA_AMOUNT{10}\"", d[0]);
            Assert.Contains("\"50\"", d[0]);

            Assert.Contains("\"T_WND_TITLE_CONGRATULATION\"", d[1]);
            Assert.Contains("\"T_WNS_LAWKA_PURCHASED\"", d[1]);
            Assert.Contains("\"T_ITEM_1446_NAME\"", d[1]);
            Assert.Contains("\"10\"", d[1]);
            // Gems read 50 after paying 50 from a start of 100.
            Assert.Equal("50", Header(d[1])[1]);

            // The food "+" (the header's topmost "+"): a lot of 30 food for 10 gems.
            Assert.Contains("\"T_WND_TITLE_FOOD\"", d[2]);
            Assert.Contains("\"T_WND_FOOD_AMOUNT{30}\"", d[2]);
            Assert.DoesNotContain("\"T_WND_TITLE_FOOD\"", d[3]);
            // Gems, gold, food: the 30-food lot costs 10 gems, so 50 becomes 40 while gold stays
            // at 2000.
            Assert.Equal(new[] { "40", "2000", "60" }, Header(d[3]).Skip(1));
        }

        [Fact]
        public void ShortOfGemsALotShowsNoRubies_TheStoreAnswersUnpaid()
        {
            // The player starts with only 10 gems, below the 50 the lot costs.
            var d = Play.Dumps(Play.Run(Play.Server(("GAME_SERVER_ITEMS", "[{\"typeId\":2,\"amount\":10}]")), "frames 1500",
                "tap team", "frames 30", "tap T_TAB_LAWKA", "frames 30",
                "tap 50", "frames 150", "dump",
                "tap T_BTN_GETRUBIES", "frames 30", "dump",
                "tap 99 USD", "frames 30", "dump"));

            // No request: the gems stay.
            Assert.Contains("\"T_WND_TITLE_NORUBIES\"", d[0]);
            Assert.Contains("\"T_WND_LAWKA_NORUBUIES\"", d[0]);
            Assert.DoesNotContain("\"T_WNS_LAWKA_PURCHASED\"", d[0]);
            Assert.Equal("10", Header(d[0])[1]);

            Assert.Contains("\"T_WND_TITLE_RUBYSHOP\"", d[1]);
            Assert.Contains("\"99 USD\"", d[1]);
            Assert.Contains("\"120\"", d[1]);

            // Tapping the "99 USD" pack goes through the store, whose answer here is the
            // unsuccessful-billing notice, and the gems stay at 10.
            Assert.Contains("\"T_NOTIFY_BILLING_TITLE\"", d[2]);
            Assert.Contains("\"T_NOTIFY_BILLING_UNSUCCESSFUL\"", d[2]);
            Assert.Equal("10", Header(d[2])[1]);
        }

        [Fact]
        public void AGemBoxPreviewsItsContentAndPays()
        {
            // The violet chest opens the box preview, and after OK the "25" price buys it.
            var d = Play.Dumps(Play.Run(Play.Server(), "frames 1500",
                "tap team", "frames 30", "tap T_TAB_LAWKA", "frames 30",
                "tap ui.daily.violet.chest.close", "frames 20", "dump",
                "tap OK", "frames 10", "tap 25", "frames 150", "dump"));

            Assert.Contains("\"T_WND_TITLE_LOOTBOX\"", d[0]);
            Assert.Contains("[res.gold.small]", d[0]);
            Assert.Contains("[res.xpteam.small]", d[0]);

            Assert.Contains("\"T_WND_TITLE_CONGRATULATION\"", d[1]);
            Assert.Contains("\"500\"", d[1]);
            Assert.Contains("\"T_ITEM_3_NAME\"", d[1]);
            // Gems and gold: 100 - 25 = 75 gems and 2000 + 500 = 2500 gold.
            Assert.Equal(new[] { "75", "2500" }, Header(d[1]).Skip(1).Take(2));
        }
    }
}
