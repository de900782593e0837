using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class HeroTests
    {
        // Hero 500 (range, levels 1-2) is hired with 10 of fragment 520, hero 501 (support) with 10 of 521.
        private const string Start =
            "[{\"typeId\":520,\"amount\":30},{\"typeId\":521,\"amount\":3},{\"typeId\":3,\"amount\":500},{\"typeId\":16,\"amount\":1000}]";

        [Fact]
        public void HireLevelUpMasteryAndSkill()
        {
            var server = Play.Server(("GAME_SERVER_ITEMS", Start));
            var d = Play.Dumps(Play.Run(server, "frames 600", "tap Team", "frames 10",
                "tap hire_500", "frames 100", "dump",
                "tap OK", "frames 5", "dump",
                "tap upgrade_hero_500", "frames 5", "tap hero_level_upgrade", "frames 100", "dump",
                // Level 2 is hero 500's last: the level box's button is dark, so this is the mastery box's.
                "tap ok", "frames 5", "tap T_BTN_INCREASE", "frames 100", "dump",
                "tap OK", "frames 5", "tap hero_skill_upgrade_510", "frames 100", "dump"));
            Assert.Equal(5, d.Length);

            Assert.Contains("\"T_WND_TITLE_AHOY_NEWPIRATE\"", d[0]);
            Assert.Contains("\"T_ITEM_500_NAME\"", d[0]);
            Assert.Contains("[skill.s510.small]", d[0]);

            Assert.DoesNotContain("T_WND_TITLE_AHOY_NEWPIRATE", d[1]);
            Assert.Contains("\"T_HERO_TIER_1_LETTER\"", d[1]);
            Assert.Contains("[hero.h500.normal]", d[1]);
            // The hired hero joins the team (it had none): its card is checked.
            Assert.Contains("[ui.marker.check]", d[1]);

            Assert.Contains("\"T_WND_TITLE_AHOY_HERO_LEVELUP\"", d[2]);
            Assert.Contains("\"T_WND_LEVEL_FULL\"", d[2]);
            Assert.Contains("\"900\"", d[2]);

            Assert.Contains("\"T_WND_TITLE_AHOY_MASTERYUP\"", d[3]);
            Assert.Contains("\"T_HERO_TIER_2_LETTER\"", d[3]);
            Assert.Contains("\"T_ITEM_511_NAME\"", d[3]);

            Assert.Contains("\"T_WND_TITLE_AHOY_SKILLUP\"", d[4]);
            Assert.Contains("\"T_SKILL_510_PARAM_1_VALUE{20}\"", d[4]);
        }

        [Fact]
        public void TooFewFragmentsShowWhereToGetAndSendNothing()
        {
            // Hero 500 is hired already, so the one hire button left is 501's dark one.
            var server = Play.Server(("GAME_SERVER_ITEMS",
                "[{\"typeId\":521,\"amount\":3},{\"typeId\":500,\"level\":1,\"tier\":1,\"slots\":[0,0,0,0]}]"));
            var d = Play.Dumps(Play.Run(server, "frames 600", "tap Team", "frames 10", "dump",
                "tap T_BTN_HERO_HIRE", "frames 10", "dump"));

            Assert.Contains("\"3/10\"", d[0]);
            Assert.Contains("\"T_WND_REQUIRED\"", d[1]);
            Assert.Contains("[res.fragment.h501.small]", d[1]);
            Assert.Contains("\"3\"", d[1]);
            Assert.Contains("\"10\"", d[1]);
            Assert.Contains("\"T_WND_HOWTOGET_NOWHERE\"", d[1]);
            Assert.DoesNotContain("heroBuy", Play.ServerLog(server));
        }
    }
}
