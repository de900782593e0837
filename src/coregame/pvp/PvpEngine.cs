/*
 * Sets up and runs one deterministic PvP fight on a 5x7 board and returns the result as JSON. The
 * constructor builds tiles and fighters from config, plus a Context with a seeded generator.
 * SetRenderer gives the renderer to both the context and Q, and Start uses it to queue every
 * animation while it simulates the fight turn by turn. The returned result comes from the
 * surviving fighters, separately from the winTeam passed in for the completion screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using coregame.engine;
using coregame.engine.clinq;
using coregame.engine.ctx;
using coregame.engine.ext;
using coregame.engine.mapobject;
using coregame.engine.skill;
using coregame.engine.support;
using coregame.engine.tile;
using coregame.engine.zlayers;
using utils.lang;
using utils.SimpleJSON;

namespace coregame.pvp
{
    public class PvpEngine
    {
        public const int Version = 8;
        private Context _ctx;
        private int _maxMoves;
        private int _targetTeam;
        private PlayerInfo _attacker;
        private PlayerInfo _defender;
        private readonly int _winTeam;
        private readonly int _deltaPlace;
        private readonly List<Pair<int, int>> _rewards;

        public PvpEngine(JSONNode config, int winTeam, int deltaPlace, List<Pair<int, int>> rewards)
        {
            _winTeam = winTeam;
            _deltaPlace = deltaPlace;
            _rewards = rewards;

            var width = 5;
            var height = 7;
            _maxMoves = config["maxMoves"].AsInt;
            // Selects the team the view is shown for; any value other than team1 or team2 throws.
            var showFor = config["showFor"].Value;
            if (showFor == "team1")
            {
                _targetTeam = 1;
            }
            else if (showFor == "team2")
            {
                _targetTeam = 2;
            }
            else
            {
                throw new Exception("'showFor' should be team1 or team2");
            }
            if (config["attacker"] != null && config["defender"] != null)
            {
                _attacker = new PlayerInfo(config["attacker"]);
                _defender = new PlayerInfo(config["defender"]);
            }
            var mapManager = new MapManager(width, height);

            var terrains = new Dictionary<int, TileInfo>();
            foreach (JSONNode tile in config["tiles"].AsArray)
            {
                var info = new TileInfo(tile);
                // A later tile with the same terrainId replaces an earlier one.
                terrains[info.Id] = info;
            }

            var map = new Tile[width*height];
            for (var i = 0; i < config["field"].AsArray.Count; i++)
            {
                // Field entries are terrain ids in row-major order: with width 5, index 12 becomes
                // x 2, y 2.
                map[i] = new Tile(i % width, i / width, i, terrains[config["field"].AsArray[i].AsInt], mapManager);
            }

            var fighters = new List<Fighter>();
            foreach (JSONNode fighter in config["fighters"].AsArray)
            {
                var x = fighter["x"].AsInt;
                var y = fighter["y"].AsInt;
                var f = new Fighter(fighter);
                // Fighters use the same row-major index, so x 1, y 6 is tile 31.
                f.MoveToLocation(map[x + y*width]);
                fighters.Add(f);
            }

            _ctx = new Context(
                width,
                height,
                map,
                new coregame.engine.Random(config["randomSeed"].AsInt),
                fighters,
                new SkillManager(null, config["skillRecharge"]),
                new Rewards(rewards ?? new List<Pair<int, int>>()),
                _targetTeam,
                mapManager
            );

            // Neighbours are linked only now because the lookups go through the finished Context.
            foreach (var t in map)
            {
                t.InitializeNeighbours(_ctx);
            }
        }

        public void SetRenderer(IRenderer renderer)
        {
            _ctx.SetRenderer(renderer, true);
            Q.SetRenderer(renderer);

            renderer.InitContext(_ctx);
        }

        public List<Skill> Skills => _ctx.Fighters.Where(f => f.Team == _targetTeam).OrderBy(f => f.TurnOrder).Select(f => f.Skill).ToList();

        public string Start()
        {
            var tmpFighters = _ctx.Fighters.OrderBy(f => f.TurnOrder).ToList();
            // The spawn receives only the other side's type ids, in turn order.
            _ctx.Then(_ctx.Renderer.SpawnPvp(
                _ctx.GetTileOrNullAt(2, 3),
                null,
                tmpFighters.Where(f => f.Team != _targetTeam).Select(f => f.TypeId).ToList(),
                _ctx.Width, _ctx.Height,
                _attacker,
                _defender
            ));
            _ctx.Then(_ctx.Renderer.UpdateGoal(-1, _maxMoves));

            // remove fog, show objects
            foreach (var tile in _ctx.Map)
            {
                // Every tile is unfogged, then everything Map.Q yields is shown, all forked rather
                // than chained.
                _ctx.Fork(tile.RemoveFog());
            }

            Map.Q.ForEach(t => _ctx.Fork(t.Show(_ctx)));

            var moves = _maxMoves;
            var i = 0;
            for (;;)
            {
                // The fighter in this slot ticks its skill, dead or alive, before the winner
                // check. A tick that wipes out a side ends the loop before any further turn.
                var c = tmpFighters[i].SkillTick(_ctx);
                if (c != null) _ctx.Then(c);

                // evaluate winner
                bool found1 = false, found2 = false;
                foreach (var tmpFighter in tmpFighters)
                {
                    if (!tmpFighter.IsAlive()) continue;
                    if (tmpFighter.Team == 1)
                    {
                        found1 = true;
                    }
                    else
                    {
                        found2 = true;
                    }
                }
                // Any team other than 1 counts as team 2 here.
                if (!found1 || !found2) break;

                if (tmpFighters[i].IsAlive())
                {
                    _ctx.Then(tmpFighters[i].Turn(_ctx));
                    moves--;
                    _ctx.Then(_ctx.Renderer.UpdateGoal(-1, moves));
                    // Only turns taken by living fighters use up moves. Apart from a wiped-out
                    // side, the loop ends when a decrement brings moves to 0.
                    if (moves == 0) break;
                }
                i++;
                // A 4-frame pause is queued after each full pass over the turn order.
                if (i == tmpFighters.Count)
                {
                    _ctx.Then(_ctx.Renderer.SkipFrames(4));
                    i = 0;
                }
            }
            if (_winTeam != 0)
            {
                _ctx.Then(_ctx.Renderer.SkipFrames(1));
                _ctx.Then(_ctx.Renderer.CompletePvp(tmpFighters, _targetTeam, _winTeam, _deltaPlace, _rewards));
            }

            // calculate result
            var t1Score = 0;
            var t2Score = 0;
            foreach (var f in tmpFighters)
            {
                var score = 0;
                if (f.IsAlive())
                {
                    // A survivor is worth 1000000 plus its health, so the number of survivors
                    // outweighs health below that size. Example: two survivors at 10 HP score
                    // 2000020, beating one at 900 HP with 1000900.
                    score += 1000000;
                    score += f.Health;
                }
                if (f.Team == 1)
                {
                    t1Score += score;
                }
                else
                {
                    t2Score += score;
                }
            }

            // 1 or 2 names the higher-scoring team, and 0 is a draw.
            var res = t1Score > t2Score ? 1 : (t1Score == t2Score ? 0 : 2);

            var result = new JSONObject();
            result.Add("result", res);
            return result.ToString();
        }
    }
}
