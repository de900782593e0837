using System;
using coregame.cli;
using coregame.engine;
using coregame.engine.input;
using utils.SimpleJSON;
using Xunit;

namespace Game.Tests
{
    // The engine keeps its running battle in statics (Context.Instance, MapManager, Q): tests that
    // run battles share this collection so they never run at the same time.
    [Collection("Battle engine")]
    public class EngineTests
    {
        // The plainest battle: a 3x1 sea strip, the hero at x=0, monster 2 (type 200) at x=2, one main
        // goal "kill one 200", a heal skill (id 5) that needs 3 energy, 1 energy per turn.
        private const string Plain = """
            {"width":3,"height":1,"randomSeed":7,
             "tiles":[{"terrainId":1,"terrain":"sea"}],"field":[1,1,1],
             "prototypes":[
               {"prototypeId":100,"type":"hero","level":1,"stamina":20,"agility":20,"strength":20,"attackSpeed":1,"critMultiplier":1.5},
               {"prototypeId":200,"type":"monster","health":30,"attack":5,"radius":1}],
             "items":[{"id":1,"prototypeId":100,"x":0,"y":0},{"id":2,"prototypeId":200,"x":2,"y":0}],
             "mission":{"entries":[{"id":1,"isMain":true,"type":"kill","targetTypeIds":[200],"count":1}]},
             "skills":[{"skillId":5,"action":"heal","energyCapacity":3,"params":[20]}],
             "skillRecharge":{"step":1}}
            """;

        private static CoreEngine Battle(string config, params string[] codes)
        {
            var engine = new CoreEngine(JSON.Parse(config));
            engine.SetRenderer(new CliRenderer());
            engine.Start();
            foreach (var code in codes)
                engine.FeedPlayerInput(PlayerInput.FromCode(code));
            return engine;
        }

        private static string Energy(CoreEngine engine)
        {
            return engine.Skills[0].Amount + "/" + engine.Skills[0].Cap;
        }

        [Fact]
        public void BattleFromConfigEndsInVictory()
        {
            var stats = Battle(Plain, "R", "R").GetJsonStatistics();

            Assert.Contains("\"status\":\"victory\"", stats);
            Assert.Contains("\"monsters\":[2]", stats);
            Assert.Contains("\"mission_goals\":[{\"id\":1,\"progress\":1}]", stats);
        }

        [Fact]
        public void WrongInputRunsTheTurnOnceThenIsIgnored()
        {
            var engine = Battle(Plain);

            // Left of x=0 is the map edge: no move, yet the world turn runs and recharges.
            engine.FeedPlayerInput(PlayerInput.Left);
            Assert.Equal("1/3", Energy(engine));
            Assert.DoesNotContain("\"move\"", engine.GetJsonStatistics());

            // The same wrong input again is dropped without a turn.
            engine.FeedPlayerInput(PlayerInput.Left);
            Assert.Equal("1/3", Energy(engine));

            engine.FeedPlayerInput(PlayerInput.Right);
            Assert.Equal("2/3", Energy(engine));
            Assert.Contains("\"move\":1", engine.GetJsonStatistics());
            Assert.Contains("\"status\":\"uncomplete\"", engine.GetJsonStatistics());

            // Bumping monster 2 targets it; the hero's hit in the world turn kills it.
            engine.FeedPlayerInput(PlayerInput.Right);
            Assert.Contains("\"status\":\"victory\"", engine.GetJsonStatistics());
        }

        [Fact]
        public void SkillNeedsFullEnergyAndSpendsIt()
        {
            var error = Assert.Throws<InvalidOperationException>(() => Battle(Plain, "HE"));
            Assert.Equal("Not enough energy for skill [5] (0/3)", error.Message);

            // Three turns (edge, move, edge) fill it; the monster hits the hero meanwhile.
            var engine = Battle(Plain, "L", "R", "B");
            Assert.Equal("3/3", Energy(engine));
            Assert.Contains("\"lose_hp\":-4", engine.GetJsonStatistics());

            engine.FeedPlayerInput(PlayerInput.Health);
            var stats = engine.GetJsonStatistics();
            Assert.Contains("\"skill_usage\":[{\"typeId\":5,\"count\":1}]", stats);
            Assert.Contains("\"gain_hp\":4", stats);
            // Spent to 0, then that turn's recharge.
            Assert.Equal("1/3", Energy(engine));
        }

        [Fact]
        public void NapalmBesideAWallIsCast()
        {
            // A 3x2 map with a wall below the hero: the fire's diagonal steps pass the wall's corners.
            var walled = Plain
                .Replace("\"height\":1", "\"height\":2")
                .Replace("\"terrain\":\"sea\"}]", "\"terrain\":\"sea\"},{\"terrainId\":2,\"terrain\":\"wall\"}]")
                .Replace("\"field\":[1,1,1]", "\"field\":[1,1,1,1,2,1]")
                .Replace("\"x\":0,\"y\":0}", "\"x\":1,\"y\":0}")
                .Replace("\"x\":2,\"y\":0}", "\"x\":0,\"y\":1}")
                .Replace("\"action\":\"heal\",\"energyCapacity\":3,\"params\":[20]", "\"action\":\"napalm\",\"energyCapacity\":1,\"params\":[5,2,2]");

            var stats = Battle(walled, "U", "NA").GetJsonStatistics();
            Assert.Contains("\"skill_usage\":[{\"typeId\":5,\"count\":1}]", stats);
        }

        [Fact]
        public void APotionWithATrapActionHurtsTheHero()
        {
            // A potion at x=1 whose action is a trap of 7 damage; the hero steps onto it.
            var trapped = Plain
                .Replace("\"radius\":1}]", "\"radius\":1},{\"prototypeId\":300,\"type\":\"potion\",\"action\":{\"type\":\"trap\",\"damage\":7}}]")
                .Replace("\"x\":2,\"y\":0}]", "\"x\":2,\"y\":0},{\"id\":3,\"prototypeId\":300,\"x\":1,\"y\":0}]");

            var stats = Battle(trapped, "R").GetJsonStatistics();
            Assert.Contains("\"lose_hp\":-7", stats);
        }

        [Fact]
        public void HeroDeathIsDefeat()
        {
            // A monster next to the hero that one hit kills with: it waits the turn it is seen, then
            // strikes.
            var deadly = Plain
                .Replace("\"health\":30,\"attack\":5", "\"health\":1000,\"attack\":1000")
                .Replace("\"id\":2,\"prototypeId\":200,\"x\":2", "\"id\":2,\"prototypeId\":200,\"x\":1");

            var engine = Battle(deadly, "L");
            Assert.Contains("\"status\":\"uncomplete\"", engine.GetJsonStatistics());

            engine.FeedPlayerInput(PlayerInput.Down);
            Assert.Contains("\"status\":\"defeat\"", engine.GetJsonStatistics());
        }

        [Fact]
        public void MainGoalDoneWaitsForEnd()
        {
            // A side goal that cannot be met: killing monster 2 completes only the main goal.
            var withSide = Plain.Replace(
                "\"count\":1}]",
                "\"count\":1},{\"id\":2,\"isMain\":false,\"type\":\"kill\",\"targetTypeIds\":[201],\"count\":1}]");

            // End before the main goal is an ordinary move (here into nothing).
            var engine = Battle(withSide, "End", "R", "R");
            Assert.Contains("\"status\":\"uncomplete\"", engine.GetJsonStatistics());
            Assert.Contains("\"monsters\":[2]", engine.GetJsonStatistics());

            engine.FeedPlayerInput(PlayerInput.Complete);
            Assert.Contains("\"status\":\"victory\"", engine.GetJsonStatistics());
        }
    }
}
