/*
 * Builds one game session from a JSON config and runs its turn loop. The constructor reads the
 * tile types, lays out the grid row by row and places the prototype-based map objects on it. It
 * then gathers everything into a Context, which also becomes Context.Instance. The engine does not
 * play anything itself: each step queues a chainable on the context's chain, and the renderer
 * given to SetRenderer plays that chain in order. A turn starts in FeedPlayerInput, which applies
 * the hero's action or skill. FieldMove then runs the world's reactions, checks for defeat or
 * victory, and queues the wait for the next input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using coregame.engine.ctx;
using coregame.engine.dialogue;
using coregame.engine.input;
using coregame.engine.inventory;
using coregame.engine.ext;
using coregame.engine.kino;
using coregame.engine.mapobject;
using coregame.engine.mapobject.impl;
using coregame.engine.mapobject.pool;
using coregame.engine.mission;
using coregame.engine.robo;
using coregame.engine.skill;
using coregame.engine.stat;
using coregame.engine.tile;
using coregame.model.tile;
using library.tutorialItem.tutorialItem;
using utils.SimpleJSON;
using Character = coregame.engine.mapobject.impl.Character;
using TutorialItemInMission = library.tutorialItem.tutorialItem.TutorialItemInMission;

namespace coregame.engine {
    public class CoreEngine : ICoreEngine {
        public CoreEngine(JSONNode config) {
            // Width and height fix the size of the tile array; throughout this class a cell's
            // index is x + y * width.
            int width = config["width"].AsInt;
            int height = config["height"].AsInt;
            int stageId = config["stageId"].AsInt;
            SpeedUpCost = config["speedUpRechargeCost"].AsInt;
            
            MapManager mapManager = new MapManager(width, height);

            var tileInfos = new Dictionary<int, TileInfo>();
            
            // Tile types are keyed by Id, and a later entry with the same Id replaces an earlier
            // one. Every field value must name an Id found here, or the dictionary lookup throws.
            foreach (JSONNode tileNode in config["tiles"].AsArray) {
                var tileInfo = new TileInfo(tileNode);
                
                tileInfos[tileInfo.Id] = tileInfo;
            }

            var field = config["field"].AsArray;
            
            var maxFieldLength = width * height;

            Tile[] map = new Tile[maxFieldLength];
            
            // The field is read row by row: for width 5, entry 7 becomes the tile at x 2, y 1.
            for (var i = 0; i < field.Count; i++) {

                map[i] = new Tile(i % width, i / width, i, tileInfos[field[i].AsInt], mapManager);
            }

            var prototypeConfig = config["prototypes"];
            
            ProtoPool protoPool = new ProtoPool(prototypeConfig);

            Hero hero = null;

            Dictionary<int, MapObject> idPool = new Dictionary<int, MapObject>();

            foreach (JSONNode item in config["items"].AsArray) {

                var x = item["x"].AsInt;
                
                var y = item["y"].AsInt;

                // Each item is built from its JSON and the shared prototype pool, then placed on
                // the tile at its x and y.
                var mapObject = MapObject.FromJson(item, protoPool);

                mapObject.MoveToLocation(map[x + y * width]);

                // If several items are heroes, the last one read becomes the context's hero; if
                // there are none, hero stays null.
                if (mapObject.GetMapObjectType() == MapObjectType.Hero) {
                    hero = (Hero) mapObject;
                }

                // Objects are indexed by Id, so a duplicate Id keeps only the object read last.
                idPool[mapObject.Id] = mapObject;
            }
            
            // Seeding from the config makes every random choice in the session repeat for the same
            // seed and the same inputs.
            var rnd = new Random(config["randomSeed"].AsInt);

            _ctx = new Context(
                width,
                height,
                stageId,
                map,
                hero,
                rnd,
                idPool, 
                new MissionManager(config["mission"]),
                new BubbleManager(config["bubbles"]),
                new SkillManager(config["skills"], config["skillRecharge"]),
                protoPool,
                mapManager
            );

            // Neighbours are linked only after the context exists, because InitializeNeighbours
            // takes it as an argument.
            foreach (Tile tile in map) {
                tile.InitializeNeighbours(_ctx);
            }
        }

        #region Interface

        private readonly Context _ctx;

        public System.Collections.Generic.List<Skill> Skills {
            get { return _ctx.SkillManager.SkillsList; }
        }

        public int Stage {
            get { return _ctx.StageId; }
        }

        public int SpeedUpCost { get; private set; }

        /// <summary>
        /// A rejected input only re-queues the wait and is not recorded. An accepted input is
        /// recorded before anything else happens.
        /// </summary>
        public void FeedPlayerInput(PlayerInput input) {
            // Auto lets Robo choose the input from the current context.
            if (input == PlayerInput.Auto)
                input = Robo.GetInput(_ctx);

            if (input == _ctx.WrongInput || _ctx.InputManager.ShouldSkipInput(input)) {
                WaitPlayerInput();
                return;
            }
            
            _ctx.RecordPlayerMove(input.Code);
            
            // Buying a skill ends the step here, with no hero action and no FieldMove, so the
            // world does not take a turn. A free purchase counts as a watched video; a paid one
            // counts as SpeedUpCost rubies spent.
            if (input.BuySkillId > 0) {
                _ctx.SkillManager.BuySkill(input, _ctx);
                
                if (input.IsFree) {
                    _ctx.StatisticsManager.WatchVideo();
                } else {
                    _ctx.StatisticsManager.SpendRubies(SpeedUpCost);
                }
                

                
                return;
            } 
            
            // Any input that gets this far clears the remembered wrong input, so that input is no
            // longer rejected on the next call.
            _ctx.WrongInput = null;
            
            // Complete is honoured only when the main goal is done. Otherwise it falls through and
            // is handled like any other input.
            if (input == PlayerInput.Complete && _ctx.MissionManager.Status == MissionManager.CompleteStatus.CompletedMain) {
                _ctx.StatisticsManager.SetString("status", "victory");

                _ctx.Then(_ctx.KinoManager.OnMissionEnd(_ctx));
                _ctx.Then(_ctx.Renderer.CompleteMission(true, GetPlayerMoves()));
                
                _ctx.Renderer.Log(_ctx.StatisticsManager.GetJson());

                WaitPlayerInput();
                
                return;
            }
            
            _ctx.Then(_ctx.Renderer.Zoom(true));
            
            // A skill input replaces the hero's ordinary action for this turn.
            if (input.SkillType != SkillType.None) {
                _ctx.Then(_ctx.SkillManager.ProcessUseSkillInput(input.SkillType, _ctx));
            } else {
                _ctx.Hero.Act(input, _ctx);
            }
            

            FieldMove();
        }

        /// <summary>
        /// Must run before Start or FeedPlayerInput. It installs the renderer's initial chainable,
        /// which Context.Then appends to and which is null until then.
        /// </summary>
        public void SetRenderer(IRenderer renderer) {
            _ctx.SetRenderer(renderer, false);
            
            Q.SetRenderer(renderer);
            
            renderer.InitContext(_ctx);
        }

        public void AddScenario(TutorialItemInMission item) {
            _ctx.KinoManager.AddScenario(item);
        }

        #endregion

        /// <summary>
        /// Returns the context's own list, not a copy.
        /// </summary>
        private System.Collections.Generic.List<string> GetPlayerMoves() {
            return _ctx.PlayerMoves;
        }

        public void Start() {
            _ctx.StatisticsManager.SetString("status", "uncomplete");

            // Speed becomes a whole percentage. Adding 0.1 before truncating keeps a product that
            // lands just under a whole number from dropping by one: 1.15 * 100 gives
            // 114.99999999999999, and this yields 115. Anything below 100 is raised to 100.
            int mSpeed = (int) (_ctx.Hero.GetMovementSpeed() * 100 + 0.1);

            if (mSpeed < 100) {
                mSpeed = 100;
            }
            
            _ctx.Then(_ctx.Renderer.SpawnField(_ctx.Hero.Location, _ctx.SkillManager.SkillsList, _ctx.MissionManager.Missions, _ctx.Width, _ctx.Height, mSpeed));

            _ctx.Then(_ctx.KinoManager.OnMissionStart(_ctx));

            _ctx.Then(ext.Action.OpenMap(_ctx.Me, 1, true));

            // Mission tracking starts after the field, the opening scenes and the map reveal have
            // been queued.
            _ctx.MissionManager.Start();

            WaitPlayerInput();
        }

        public string GetJsonStatistics() {
            return _ctx.StatisticsManager.GetJson();
        }

        /// <summary>
        /// Runs the world's half of a turn in a fixed order: objects act, then the hero attacks,
        /// then monsters move and attack, then boosts tick, then the mission end is checked.
        /// </summary>
        private void FieldMove() {
            var objects = new[] {
                MapObjectType.Npc,
                MapObjectType.Chest,
                MapObjectType.Teleport,
                MapObjectType.Trap,
                MapObjectType.Potion,
                MapObjectType.MissionItem,
                MapObjectType.Fountain,
                MapObjectType.Barrel,
                MapObjectType.Net,
            };

            // Non-combat objects take their turns one after another on the chain, before the hero
            // strikes.
            clinq.Map.Q.Filter(objects).ForEach(obj => {
                _ctx.Then(obj.Turn(_ctx));
            });

            var hero = _ctx.Hero;

            if (hero.IsAlive()) {
                _ctx.Then(hero.Attack(_ctx));
            }

            // The monster and boss list is taken once and used for both the turns and the boost
            // ticks.
            var monsters = clinq.Map.Q.Filter(
                MapObjectType.Monster,
                MapObjectType.Boss
            ).ToList();

            // Each living monster's move and attack form one chain, and the chains of different
            // monsters run side by side through WhenAll. Context.WhenAll does not move the chain
            // tail, so later Then calls attach to the same tail as this group.
            var turns = monsters.Where(e => ((Character) e).IsAlive())
                .Select(m => m.Turn(_ctx).Then(((Character) m).Attack(_ctx)))
                .ToList();

            // An empty group is not queued.
            if (turns.Count > 0) {
                _ctx.WhenAll(turns.ToArray());
            }

            // IsAlive is read again here, after the attack calls above, so a monster killed this
            // turn skips its boost tick.
            foreach (var monster in monsters) {
                if (((Character) monster).IsAlive()) {
                    _ctx.Then(((Character) monster).BoostsTick(_ctx));
                }
            }
            
            // The hero's boosts tick even when the hero is dead.
            _ctx.Then(hero.BoostsTick(_ctx));

            // Defeat takes precedence over victory in the same turn.
            if (!hero.IsAlive()) {
                _ctx.StatisticsManager.SetString("status", "defeat");
                
                _ctx.Renderer.Log(_ctx.StatisticsManager.GetJson());
                
                _ctx.Then(_ctx.KinoManager.OnMissionEnd(_ctx));
                _ctx.Then(_ctx.Renderer.CompleteMission(false, GetPlayerMoves()));
            } else if (_ctx.MissionManager.Status == MissionManager.CompleteStatus.CompletedAll) {
                _ctx.StatisticsManager.SetString("status", "victory");
                
                _ctx.Renderer.Log(_ctx.StatisticsManager.GetJson());
                
                _ctx.Then(_ctx.KinoManager.OnMissionEnd(_ctx));
                _ctx.Then(_ctx.Renderer.CompleteMission(true, GetPlayerMoves()));
            } else if (_ctx.MissionManager.Status == MissionManager.CompleteStatus.CompletedMain) {
                // When only the main goal is done, the renderer may offer Complete and the mission
                // continues.
                _ctx.Renderer.AllowComplete();
            }

            // Energy is added on every world turn, including the one that ended the mission.
            _ctx.SkillManager.AddEnergy(_ctx);

            WaitPlayerInput();
        }
        
        /// <summary>
        /// One frame is skipped before the renderer is asked for input. This engine is passed to
        /// the renderer's wait step.
        /// </summary>
        private void WaitPlayerInput() {
            _ctx.Then(_ctx.Renderer.SkipFrames(1));
            _ctx.Then(_ctx.Renderer.WaitPlayerInput(this));
        }
    }
}
