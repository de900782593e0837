using Xunit;

namespace Game.Tests
{
    public class EquipmentTests
    {
        // Hero 500 (range) at level 2 with empty slots; three of weapon 800 (level 1, attack +3); gold 5, gems 10.
        // The forge's level 1 row: 50% and 100 gold a pair, or 10 gems a pair.
        private const string Start =
            "[{\"typeId\":500,\"level\":2,\"tier\":1,\"slots\":[0,0,0,0]},{\"typeId\":510,\"level\":1}," +
            "{\"typeId\":800,\"amount\":3},{\"typeId\":3,\"amount\":5},{\"typeId\":2,\"amount\":10}]";

        [Fact]
        public void EquipAllTakeOffAndCraftWithGems()
        {
            var server = Play.Server(("GAME_SERVER_ITEMS", Start));
            var d = Play.Dumps(Play.Run(server, "frames 600", "tap Team", "frames 10",
                "tap upgrade_hero_500", "frames 5", "tap T_TAB_EQUIP", "frames 5", "dump",
                "tap T_BTN_EQUIP_EQUIPALL", "frames 100", "dump",
                "tap ui.equipment.item.range.weapon.normal", "frames 10", "dump",
                "tap T_BTN_EQUIP_OFF", "frames 100", "dump",
                "tap splash.btn.close", "frames 10", "tap T_TAB_FORGE", "frames 10",
                "tap ui.equipment.item.range.weapon.normal", "frames 10", "dump",
                // The second craft button is the gem panel's.
                "tap T_BTN_EQUIP_CRAFT #2", "frames 100", "dump"));
            // Each "dump" command gives one entry, because Play.Dumps splits the output at "Main
            // Camera" lines and drops inactive lines, so six dumps means every dump step printed.
            Assert.Equal(6, d.Length);

            Assert.Contains("\"T_BTN_EQUIP_EQUIPALL\"", d[0]);
            Assert.DoesNotContain("[ui.equipment.item.range.weapon.normal]", d[0]);

            Assert.Contains("[ui.equipment.item.range.weapon.normal]", d[1]);
            // The 3 in braces is the weapon's attack bonus of +3 from Start, shown once the weapon
            // sits in a slot.
            Assert.Contains("\"T_ITEM_BONUS_45_EXTRAVALUE{3}\"", d[1]);

            Assert.Contains("\"T_WND_TITLE_WEAPON\"", d[2]);
            Assert.Contains("\"T_WND_EQUIP_INSTOCK\"", d[2]);
            Assert.Contains("\"T_BTN_EQUIP_OFF\"", d[2]);

            Assert.Contains("\"T_BTN_EQUIP_ON\"", d[3]);

            // A pair takes two of the three weapons in stock, so the count reads 2/2, and 50% is
            // the chance from the forge's level 1 row.
            Assert.Contains("\"2/2\"", d[4]);
            Assert.Contains("\"100%\"", d[4]);
            Assert.Contains("\"50%\"", d[4]);

            Assert.Contains("\"T_WND_TITLE_AHOY_FORGE_SUCCESS\"", d[5]);
            Assert.Contains("\"T_WND_EQUIP_AMOUNT\"", d[5]);
            Assert.Contains("\"T_WND_EQUIP_BROKEN\"", d[5]);
            Assert.Contains("[ui.equipment.level.x2.normal]", d[5]);
        }

        [Fact]
        public void CraftShortOfGoldOrWithALoneItemShowsWhatIsMissing()
        {
            var commands = new[] { "frames 600", "tap Team", "frames 10", "tap upgrade_hero_500", "frames 5",
                "tap T_TAB_FORGE", "frames 10", "tap ui.equipment.item.range.weapon.normal", "frames 10",
                "tap T_BTN_EQUIP_CRAFT", "frames 10", "dump" };

            // Its own server (no gems here), so its log holds this run's calls only.
            var shortOfGold = Play.Server(("GAME_SERVER_ITEMS", Start.Replace("\"amount\":10}", "\"amount\":0}")));
            // With gems set to 0 and 5 gold against the pair's 100, the window names gold (item
            // 3), its 100 price and a way to buy gold.
            var gold = Play.Dumps(Play.Run(shortOfGold, commands))[0];
            Assert.Contains("\"T_ITEM_3_NAME\"", gold);
            Assert.Contains("\"100\"", gold);
            Assert.Contains("\"T_WND_HOWTOGET_BUYGOLD\"", gold);
            Assert.DoesNotContain("heroItemUpgrade", Play.ServerLog(shortOfGold));

            var lone = Play.Server(("GAME_SERVER_ITEMS",
                "[{\"typeId\":500,\"level\":2,\"tier\":1,\"slots\":[0,0,0,0]},{\"typeId\":800,\"amount\":1},{\"typeId\":3,\"amount\":1000}]"));
            var one = Play.Dumps(Play.Run(lone, commands))[0];
            Assert.Contains("\"T_ITEM_EQUIP_RANGE_0_1_NAME\"", one);
            Assert.Contains("\"T_WND_HOWTOGET_NOWHERE\"", one);
            // One weapon can never make a pair, so even 1000 gold leaves craft blocked, and
            // nothing reaches the server.
            Assert.DoesNotContain("heroItemUpgrade", Play.ServerLog(lone));
        }
    }
}
