using System;
using Xunit;

namespace Game.Tests
{
    public class MissionTests
    {
        // Map -> stage 201 -> mission -> preview -> team of hero 100 -> To battle.
        private static readonly string[] ToBattle =
        {
            "frames 600", "tap map", "frames 30", "tap stage_201", "frames 30", "tap MISSION", "frames 30",
            "dump", "tap mission_wnd_continue", "frames 30", "tap add_to_team_100", "frames 10",
            "tap mission_wnd_start", "frames 300", "dump"
        };

        private static string[] Mission(int id, params string[] more)
        {
            var commands = Array.ConvertAll(ToBattle, c => c == "tap MISSION" ? "tap mission_icon_" + id : c);
            var all = new string[commands.Length + more.Length];
            commands.CopyTo(all, 0);
            more.CopyTo(all, commands.Length);
            return all;
        }

        [Fact]
        public void MissionWonByMovesShowsVictoryWithRewards()
        {
            var server = Play.Server();
            var parts = Play.Run(server, Mission(10, "key right", "frames 30", "key right", "frames 300", "dump",
                "tap OK", "frames 60", "dump")).Split("Main Camera");
            // The preview: tasks and rewards.
            Assert.Contains("\"T_WND_MISSION_TASKS\"", parts[1]);
            Assert.Contains("\"T_WND_MISSION_REWARDS\"", parts[1]);
            // The battle field: goal banner, the hero's frame, the skill bar.
            Assert.Contains("[mission.goal.banner]", parts[2]);
            Assert.Contains("[core.frame.h100]", parts[2]);
            Assert.Contains("[coregame.ability.bar]", parts[2]);
            Assert.DoesNotContain("T_WND_TITLE_AHOY", parts[2]);
            // Two steps right kill the monster: the server's replay of ["R","R"] wins.
            Assert.Contains("\"T_WND_TITLE_AHOY_VICTORY\"", parts[3]);
            Assert.Contains("[res.gold.small]", parts[3]);
            Assert.Contains("\"missionEnd\",\"arguments\":{\"moves\":[\"R\",\"R\"]", Play.ServerLog(server));
            // OK (T_BTN_OK) goes back to the region, without the completed mission.
            Assert.DoesNotContain("T_WND_TITLE_AHOY", parts[4]);
            Assert.Contains("[mission.m11.normal]", parts[4]);
            Assert.DoesNotContain("[mission.m10.normal]", parts[4]);
        }

        [Fact]
        public void HeroKilledShowsDefeatAndItsWayToTheMap()
        {
            // Mission 11's monster stands beside the hero and kills with one hit.
            var parts = Play.Run(Play.Server(), Mission(11, "key left", "frames 30", "key down", "frames 300", "dump",
                "tap map", "frames 30", "dump")).Split("Main Camera");
            Assert.Contains("\"T_WND_TITLE_AHOY_DEFEAT\"", parts[3]);
            Assert.Contains("\"T_BTN_TEAM\"", parts[3]);
            Assert.Contains("\"T_BTN_LAWKA\"", parts[3]);
            Assert.DoesNotContain("T_WND_TITLE_AHOY_VICTORY", parts[3]);
            Assert.DoesNotContain("T_WND_TITLE_AHOY_DEFEAT", parts[4]);
            Assert.Contains("[mission.m11.normal]", parts[4]);
        }

        [Fact]
        public void FoodBelowCostDarkensToBattle()
        {
            var food = ("GAME_SERVER_ITEMS", "[{\"typeId\":33,\"amount\":3,\"lastGenTimestamp\":\"$now\"}]");
            var server = Play.Server(food);
            var output = Play.Run(server, Mission(10, "tap T_BTN_TOBATTLE", "frames 30", "dump"));
            Assert.Contains("[ui.btn.dark]", output);
            Assert.Contains("tap: nothing active matches \"mission_wnd_start\"", output);
            // A tap on the dark button opens the food window; nothing is sent.
            Assert.Contains("tap: ui.btn.dark", output);
            Assert.Contains("\"T_WND_TITLE_FOOD\"", output);
            Assert.DoesNotContain("[coregame.ability.bar]", output);
            Assert.DoesNotContain("missionStart", Play.ServerLog(server));
        }
    }
}
