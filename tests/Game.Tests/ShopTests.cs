using System.Linq;
using Xunit;
using static Game.Tests.QuestsTests;

namespace Game.Tests
{
    public class ShopTests
    {
        [Fact]
        public void ALotIsBoughtWithGems_TheStoreAnswersUnpaid()
        {
            var d = Dumps(Play.Run(Play.Server(), "frames 300",
                "tap team", "frames 20", "tap T_TAB_LAWKA", "frames 20", "dump",
                "tap 50", "frames 60", "dump",
                "tap T_BTN_OK", "frames 10", "tap ui.btn.plus", "frames 30", "dump",
                "tap 99 USD", "frames 30", "dump")).Select(Active).ToArray();

            Assert.Contains("\"T_WND_LAWKA_AMOUNT{10}\"", d[0]);
            Assert.Contains("\"50\"", d[0]);

            Assert.Contains("\"T_WND_TITLE_CONGRATULATION\"", d[1]);
            Assert.Contains("\"T_WNS_LAWKA_PURCHASED\"", d[1]);
            Assert.Contains("\"T_ITEM_1446_NAME\"", d[1]);
            Assert.Contains("\"10\"", d[1]);
            Assert.Equal("50", Header(d[1])[1]);

            Assert.Contains("\"T_WND_TITLE_RUBYSHOP\"", d[2]);
            Assert.Contains("\"99 USD\"", d[2]);
            Assert.Contains("\"120\"", d[2]);

            Assert.Contains("\"T_NOTIFY_BILLING_TITLE\"", d[3]);
            Assert.Contains("\"T_NOTIFY_BILLING_UNSUCCESSFUL\"", d[3]);
            Assert.Equal("50", Header(d[3])[1]);
        }

        [Fact]
        public void ShortOfGemsALotShowsNoRubies()
        {
            var d = Dumps(Play.Run(Play.Server(("GAME_SERVER_ITEMS", "[{\"typeId\":2,\"amount\":10}]")), "frames 300",
                "tap team", "frames 20", "tap T_TAB_LAWKA", "frames 20",
                "tap 50", "frames 60", "dump")).Select(Active).ToArray();

            Assert.Contains("\"T_WND_TITLE_NORUBIES\"", d[0]);
            Assert.Contains("\"T_WND_LAWKA_NORUBUIES\"", d[0]);
            Assert.DoesNotContain("\"T_WNS_LAWKA_PURCHASED\"", d[0]);
            Assert.Equal("10", Header(d[0])[1]);
        }

        [Fact]
        public void AGemBoxPreviewsItsContentAndPays()
        {
            var d = Dumps(Play.Run(Play.Server(), "frames 300",
                "tap team", "frames 20", "tap T_TAB_LAWKA", "frames 20",
                "tap ui.daily.violet.chest.close", "frames 20", "dump",
                "tap T_BTN_OK", "frames 10", "tap 25", "frames 60", "dump")).Select(Active).ToArray();

            Assert.Contains("\"T_WND_TITLE_LOOTBOX\"", d[0]);
            Assert.Contains("[res.gold.small]", d[0]);
            Assert.Contains("[res.xpteam.small]", d[0]);

            Assert.Contains("\"T_WND_TITLE_CONGRATULATION\"", d[1]);
            Assert.Contains("\"500\"", d[1]);
            Assert.Contains("\"T_ITEM_3_NAME\"", d[1]);
            Assert.Equal(new[] { "75", "2500" }, Header(d[1]).Skip(1).Take(2));
        }
    }
}
