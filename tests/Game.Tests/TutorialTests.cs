/*
 * Checks tutorial scenarios both through scripted client runs and by driving the battle engine
 * directly. The first-run item state sends the player straight into mission 5, and StoryServer
 * edits its library story on a data copy to test start and end scenarios and a hand pointer.
 * Another test registers an immortality scenario straight into a CoreEngine. MapTutorialTests
 * covers the stage-map first steps, which run once per saved data directory and stop when their
 * button is not shown. Tests that need a second launch keep saved state in a temp directory of
 * their own, passed to Play.RunIn, and delete it afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using coregame.cli;
using coregame.engine;
using coregame.engine.input;
using library.tutorialItem;
using tutor.runner;
using utils.SimpleJSON;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// xUnit runs tests that share a collection name one at a time, so these tests, which call the
    /// static Scenarios class and the engine, do not run alongside others in the "Battle engine"
    /// collection.
    /// </summary>
    [Collection("Battle engine")]
    public class TutorialTests
    {
        // Launched at player level 1 with mission 7 not done: the game skips the village and starts
        // mission 5, whose start scenario (library tutorial 1) tells its story and ends the mission.
        private static readonly (string, string) FirstRun =
            ("GAME_SERVER_ITEMS", "[{\"typeId\":6,\"amount\":1},{\"typeId\":7,\"completed\":0}]");

        /// <summary>
        /// A first-run server on a data copy whose mission-5 story lacks the action that ends the
        /// mission, with change applied to the library text.
        /// </summary>
        private static string StoryServer(Func<string, string> change)
        {
            var dir = Play.DataCopy();
            var lib = Path.Combine(dir, "assets", "lib", "lib.json");
            // The pattern removes the ', { "order": 2, "type": "endMission" }' action, with any
            // whitespace between its parts, so the story no longer ends the mission; change then
            // runs on what is left.
            var text = Regex.Replace(File.ReadAllText(lib), ",\\s*{\\s*\"order\": 2,\\s*\"type\": \"endMission\"\\s*}", "");
            File.WriteAllText(lib, change(text));
            // Both overrides go to one server, so the first-run items and the edited data apply
            // together.
            return Play.Server(FirstRun, ("GAME_SERVER_DATA", dir));
        }

        [Fact]
        public void FirstRunStartsMissionFiveWithItsStoryOnce()
        {
            // A fresh temp directory holds the client's saved state and is shared by both launches
            // below, so the second launch sees that the story already ran.
            var data = Path.Combine(Path.GetTempPath(), "game-test-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(data);
            try
            {
                var url = Play.Server(FirstRun);
                // Splitting on "Main Camera" instead of using Play.Dumps keeps the lines that
                // follow each dump, such as the tap echo, in that dump's piece; piece 0 is the
                // output before the first dump.
                var first = Play.RunIn(data, url, "frames 600", "dump", "tap ui.shade.white00", "frames 5", "dump",
                    "tap T_TUT_1", "frames 60", "dump").Split("Main Camera");
                // The story bubble over the battle field, no village.
                Assert.Contains("\"T_TUT_1\"", first[1]);
                Assert.Contains("\"T_COREGAME_CLICK_TO_CONTINUE\"", first[1]);
                Assert.Contains("[coregame.stick.back]", first[1]);
                Assert.DoesNotContain("[ui.nav.map]", first[1]);
                // A tap on the shade outside the bubble leaves it; a tap on the bubble ends the mission
                // to the village (T_NAV_MAP), with no result sent.
                Assert.Contains("tap: ui.shade.white00", first[1]);
                Assert.Contains("\"T_TUT_1\"", first[2]);
                Assert.Contains("tap: ui.area.bubble", first[2]);
                Assert.DoesNotContain("T_TUT_1", first[3]);
                Assert.Contains("\"Map\"", first[3]);
                // The server log holds no missionEnd call, so ending the mission from the story
                // sends no result.
                Assert.DoesNotContain("missionEnd", Play.ServerLog(url));

                // The scenario is not repeatable: the next launch starts mission 5 without it.
                var again = Play.RunIn(data, url, "frames 600", "dump");
                Assert.Contains("[coregame.stick.back]", again);
                Assert.DoesNotContain("\"T_TUT_1\"", again);
            }
            finally
            {
                // Cleanup errors are swallowed so they cannot fail the test.
                try { Directory.Delete(data, true); } catch (System.Exception) { }
            }
        }

        [Fact]
        public void AnEndScenarioTalksAfterTheLastKillAndBeforeTheVictory()
        {
            // Mission 5's story moved to its end.
            var url = StoryServer(text => text.Replace("\"start\"", "\"end\""));
            using (var player = new Play.Session(url))
            {
                // Two right moves lead to the last kill, when the end story shows; the victory
                // window and the result wait until the story is tapped.
                var dumps = Play.Dumps(player.Do("frames 600", "dump", "key right", "frames 30", "key right", "frames 300", "dump"));
                Assert.DoesNotContain("\"T_TUT_1\"", dumps[0]);
                Assert.Contains("[coregame.stick.back]", dumps[0]);
                Assert.Contains("\"T_TUT_1\"", dumps[1]);
                Assert.DoesNotContain("T_WND_TITLE_AHOY_VICTORY", dumps[1]);
                Assert.DoesNotContain("missionEnd", Play.ServerLog(url));

                var after = Play.Dumps(player.Do("tap T_TUT_1", "frames 300", "dump"))[0];
                Assert.DoesNotContain("T_TUT_1", after);
                Assert.Contains("\"T_WND_TITLE_AHOY_VICTORY\"", after);
                // The result sent afterwards lists the moves as "R","R", one for each right key.
                Assert.Contains("\"missionEnd\",\"arguments\":{\"moves\":[\"R\",\"R\"]", Play.ServerLog(url));
            }
        }

        [Fact]
        public void AHandSkillActionPointsAtTheSkillBeforeTheDialogue()
        {
            // Mission 5's start scenario: a hand over its heal skill (type 5), then the story.
            var url = StoryServer(text => Regex.Replace(text, "\"order\": 1,(\\s*\"type\": \"dialogue\")",
                "\"order\": 1, \"type\": \"handSkill\", \"skillTypeId\": 5 }, { \"order\": 2,$1"));
            var dump = Play.Dumps(Play.Run(url, "frames 600", "dump"))[0];
            Assert.Contains("[coregame.stick.back]", dump);
            Assert.Contains("[ui.tutor.hand]", dump);
            Assert.Contains("\"T_TUT_1\"", dump);
        }

        [Fact]
        public void ImmortalHeroSurvivesAHitThatWouldKill()
        {
            // Monster 2 beside the hero with one hit that kills; a start scenario of mission 5 makes
            // the hero immortal.
            const string config = """
                {"width":3,"height":1,"randomSeed":7,
                 "tiles":[{"terrainId":1,"terrain":"sea"}],"field":[1,1,1],
                 "prototypes":[
                   {"prototypeId":100,"type":"hero","level":1,"stamina":20,"agility":20,"strength":20,"attackSpeed":1,"critMultiplier":1.5},
                   {"prototypeId":200,"type":"monster","health":1000,"attack":1000,"radius":1}],
                 "items":[{"id":1,"prototypeId":100,"x":0,"y":0},{"id":2,"prototypeId":200,"x":1,"y":0}],
                 "mission":{"entries":[{"id":1,"isMain":true,"type":"kill","targetTypeIds":[200],"count":1}]},
                 "skills":[],"skillRecharge":{"step":1}}
                """;
            // A 3x1 sea field has the hero at x 0 and monster 200 at x 1 with attack 1000; the
            // only main goal is to kill that monster, and randomSeed 7 fixes the run.
            const string scenario = """
                {"scenarioId":901,"type":"inMission","repeatable":true,
                 "trigger":{"type":"start","missionId":5},"actions":[{"order":1,"type":"immortal"}]}
                """;
            // Scenario 901 is registered first so that RegisterMissionTutorials can hand it to
            // this engine for mission 5.
            Scenarios.Register(new List<TutorialItem> { TutorialItem.FromJSON(JSON.Parse(scenario)) });

            var engine = new CoreEngine(JSON.Parse(config));
            // Mission 5's scenarios reach the engine through AddScenario before Start, since this
            // scenario's trigger is the mission start.
            Scenarios.RegisterMissionTutorials(5, engine.AddScenario);
            engine.SetRenderer(new CliRenderer());
            engine.Start();
            engine.FeedPlayerInput(PlayerInput.Left);
            engine.FeedPlayerInput(PlayerInput.Down);

            // The statistics must still report "uncomplete", so the monster's hit did not end the
            // mission with the hero's death.
            Assert.Contains("\"status\":\"uncomplete\"", engine.GetJsonStatistics());
        }
    }

    /// <summary>
    /// Client runs for the stage-map first-steps tutorial that starts under the FirstSteps item
    /// state.
    /// </summary>
    public class MapTutorialTests
    {
        // Team level 1 with mission 7 won and item 610 at 0: the start hands over to the tutorial.
        private const string FirstSteps =
            "[{\"typeId\":6,\"amount\":1},{\"typeId\":7,\"completed\":1},{\"typeId\":610,\"amount\":0}]";

        [Fact]
        public void TheFirstStepsRunOnceOnTheStageMap()
        {
            var url = Play.Server(("GAME_SERVER_ITEMS", FirstSteps));
            var data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(data);
            try
            {
                // The three dumps show the first step's text over a black shade, the arrow and
                // second step after tapping that text, and the stage map after tapping stage_201
                // with the tutorial gone.
                var dumps = Play.Dumps(Play.RunIn(data, url, "frames 600", "dump", "tap T_TUT_1", "frames 5", "dump",
                    "tap stage_201", "frames 60", "dump"));
                Assert.Contains("[mission.stage.s201.normal]", dumps[0]);
                Assert.Contains("[ui.shade.black50]", dumps[0]);
                Assert.Contains("\"T_TUT_1\"", dumps[0]);
                Assert.DoesNotContain("[ui.tutor.arrow]", dumps[0]);

                Assert.DoesNotContain("T_TUT_1", dumps[1]);
                Assert.Contains("[ui.tutor.arrow]", dumps[1]);
                Assert.Contains("\"T_TUT_2\"", dumps[1]);

                Assert.Contains("[mission.map.back.s201]", dumps[2]);
                Assert.DoesNotContain("[ui.shade.black50]", dumps[2]);
                Assert.DoesNotContain("[ui.tutor.arrow]", dumps[2]);
                Assert.DoesNotContain("T_TUT_2", dumps[2]);

                // A relaunch on the same data directory shows the stage without the tutorial, so
                // the saved state records the steps as done.
                var again = Play.Dumps(Play.RunIn(data, url, "frames 600", "dump"))[0];
                Assert.Contains("[mission.stage.s201.normal]", again);
                Assert.DoesNotContain("[ui.shade.black50]", again);
                Assert.DoesNotContain("T_TUT_1", again);
            }
            finally
            {
                // Cleanup errors are swallowed so they cannot fail the test.
                try { Directory.Delete(data, true); } catch (Exception) { }
            }
        }

        [Fact]
        public void Item610SendsTheTeamLevel1PlayerToTheVillage()
        {
            // Only item 610's amount changes from 0 to 1, which sends the player to the village
            // instead.
            var output = Play.Run(Play.Server(("GAME_SERVER_ITEMS", FirstSteps.Replace("610,\"amount\":0", "610,\"amount\":1"))),
                "frames 600", "dump");
            Assert.Contains("[ui.nav.map]", output);
            Assert.DoesNotContain("[ui.shade.black50]", output);
            Assert.DoesNotContain("T_TUT_1", output);
        }

        [Fact]
        public void AStepWhoseButtonIsNotShownEndsTheScenario()
        {
            var dir = Play.DataCopy();
            var lib = Path.Combine(dir, "assets", "lib", "lib.json");
            // Retagging the step's target from stage_201 to mission_icon_99 points it at a button
            // that is not shown, so the scenario ends after its first step.
            File.WriteAllText(lib, File.ReadAllText(lib).Replace("\"tag\": \"stage_201\"", "\"tag\": \"mission_icon_99\""));
            var dumps = Play.Dumps(Play.Run(Play.Server(("GAME_SERVER_ITEMS", FirstSteps), ("GAME_SERVER_DATA", dir)),
                "frames 600", "tap T_TUT_1", "frames 5", "dump", "tap stage_201", "frames 60", "dump"));
            Assert.DoesNotContain("[ui.shade.black50]", dumps[0]);
            Assert.DoesNotContain("[ui.tutor.arrow]", dumps[0]);
            Assert.DoesNotContain("T_TUT_2", dumps[0]);
            // Tapping stage_201 still opens its map, as it does without the tutorial.
            Assert.Contains("[mission.map.back.s201]", dumps[1]);
        }
    }
}
