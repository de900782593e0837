/*
 * Holds the state of one running session and the tail of the animation chain. The stage
 * constructor fills in the hero, missions, bubbles and prototypes. The PvP constructor instead
 * fills in fighters, reward and target team, sets IsPvp, and leaves the stage-only members null.
 * Whichever constructor ran last becomes Instance, which static helpers such as random picks and
 * radius checks use. Game logic appends renderer chainables with Then, which advances the tail,
 * while WhenAll and Fork attach to the tail without moving it. SetRenderer must install the first
 * tail before any of these is called.
 */
using System;
using System.Collections.Generic;
using coregame.engine.dialogue;
using coregame.engine.input;
using coregame.engine.inventory;
using coregame.engine.kino;
using coregame.engine.mapobject;
using coregame.engine.mapobject.impl;
using coregame.engine.mapobject.mod;
using coregame.engine.mapobject.pool;
using coregame.engine.mission;
using coregame.engine.pathfinder;
using coregame.engine.skill;
using coregame.engine.stat;
using coregame.engine.tile;
using coregame.model.tile;
using coregame.pvp;
using JetBrains.Annotations;
using utils.SimpleJSON;

namespace coregame.engine.ctx {
    public class Context {
        #region Engine part
        
        private readonly BubbleManager _bubbleManager;
        public Dictionary<int, MapObject> IdPool;
        private readonly Hero _hero;
        private readonly Tile[] _map;
        private readonly MissionManager _missionManager;
        public readonly int StageId;
        public readonly Rewards PvpReward;
        private readonly PathFinder _pathFinder;
        private readonly Random _rnd;
        private readonly SkillManager _skillManager;
        public readonly MapManager MapMgr;
        private readonly ProtoPool _protoPool;
        public readonly List<Fighter> Fighters;
        public readonly int TargetTeam;
        public readonly bool IsPvp;

        public Context(
            int width, 
            int height, 
            int stageId,
            Tile[] map,
            Hero hero,
            Random rnd,
            Dictionary<int, MapObject> idPool,
            MissionManager missionManager,
            BubbleManager bubbleManager,
            SkillManager skillManager,
            ProtoPool protoPool,
            MapManager mapManager
            ) {
            Width = width;
            Height = height;
            StageId = stageId;
            _rnd = rnd;
            _map = map;
            IdPool = idPool;
            _missionManager = missionManager;
            _bubbleManager = bubbleManager;
            _skillManager = skillManager;
            // PathFinder is built while the context is still being filled in; the prototype pool,
            // hero and MapMgr are assigned after it.
            _pathFinder = new PathFinder(this);
            _protoPool = protoPool;
            _hero = hero;
            MapMgr = mapManager;
            // Every new context replaces Instance.
            Instance = this;
        }

        /// <summary>
        /// Hero, missions, bubbles, prototype pool and IdPool stay null here, so Hero, Me,
        /// GetPrototype and those managers cannot be used in PvP.
        /// </summary>
        public Context(
            int width, 
            int height, 
            Tile[] map, 
            Random rnd,
            List<Fighter> fighters,
            SkillManager skillManager,
            Rewards pvpReward,
            int targetTeam,
            MapManager mapManager
            ) {
            Width = width;
            Height = height;
            _map = map;
            _rnd = rnd;
            _skillManager = skillManager;
            _pathFinder = new PathFinder(this);
            Fighters = fighters;
            PvpReward = pvpReward;
            TargetTeam = targetTeam;
            MapMgr = mapManager;
            Instance = this;
            IsPvp = true;
        }

        public int Height { get; private set; }

        public int Width { get; private set; }

        #region Moves record

        /// <summary>
        /// One entry per accepted input, handed to CompleteMission at the end.
        /// </summary>
        private readonly List<string> _playerMoves = new List<string>();

        public List<string> PlayerMoves {
            get {
                return _playerMoves;
            }
        }

        #endregion

        public Tile[] Map {
            get { return _map; }
        }

        public Hero Hero {
            get { return _hero; }
        }

        /// <summary>
        /// The hero's current tile; this throws when there is no hero, as in PvP.
        /// </summary>
        public Tile Me {
            get { return _hero.Location; }
        }

        public IRenderer Renderer { get; private set; }

        public MissionManager MissionManager {
            get { return _missionManager; }
        }

        public BubbleManager BubbleManager {
            get { return _bubbleManager; }
        }

        public SkillManager SkillManager {
            get { return _skillManager; }
        }

        public PathFinder PathFinder {
            get { return _pathFinder; }
        }

        private readonly StatisticsManager _statisticsManager = new StatisticsManager();
        private readonly KinoManager _kinoManager = new KinoManager();
        private readonly InputManager _inputManager = new InputManager();
        private readonly inventory.Inventory _inventory = new inventory.Inventory();

        public StatisticsManager StatisticsManager {
            get { return _statisticsManager; }
        }

        public KinoManager KinoManager {
            get { return _kinoManager; }
        }

        public InputManager InputManager {
            get { return _inputManager; }
        }

        public inventory.Inventory Inventory {
            get { return _inventory; }
        }

        public JSONNode GetPrototype(int prototypeId) {
            return _protoPool[prototypeId];
        }

        /// <summary>
        /// Equals the number of RecordPlayerMove calls.
        /// </summary>
        public int MoveNumber { get; private set; }

        public static Context Instance;
        #endregion

        /// <summary>
        /// Tail of the chain; null until SetRenderer runs.
        /// </summary>
        private Chainable _lastAction;

        /// <summary>
        /// Replacing the renderer also restarts the chain from the renderer's initial chainable.
        /// </summary>
        public void SetRenderer(IRenderer renderer, bool pvp) {
            Renderer = renderer;

            _lastAction = renderer.GetInitialChainable(pvp);
        }

        public void RecordPlayerMove(string playerMove) {
            _playerMoves.Add(playerMove);
            MoveNumber++;
        }

        #region Random

        /// <summary>
        /// Next returns 0 up to int.MaxValue - 1, so the ratio lies in [0, 1). As a result, p 0 is
        /// never true, p 1 is always true, and p 0.25 is true about a quarter of the time.
        /// </summary>
        public bool RandomBool(double p) {
            return _rnd.Next() / (double) int.MaxValue < p;
        }

        /// <summary>
        /// Range must be positive, since 0 throws DivideByZeroException; the result runs from 0 to
        /// range - 1.
        /// </summary>
        public int RandomInt(int range) {
            return _rnd.Next() % range;
        }

        /// <summary>
        /// An empty list throws, which is why Picker checks the count first.
        /// </summary>
        public T RandomItem<T>(List<T> items) {
            return items[_rnd.Next() % items.Count];
        }

        #endregion

        /// <summary>
        /// Coordinates outside the grid give null; for width 10, (3, 2) reads index 23.
        /// </summary>
        public Tile GetTileOrNullAt(int x, int y) {
            return x >= 0 && y >= 0 && x < Width && y < Height ? _map[x + y * Width] : null;
        }

        [CanBeNull]
        public PlayerInput WrongInput { get; set; }

        /// <summary>
        /// Appends after the current tail and makes the new chainable the tail, so successive Then
        /// calls play in order.
        /// </summary>
        public void Then(Chainable chainable) {
            _lastAction.Then(chainable);
            _lastAction = chainable;
        }

        /// <summary>
        /// Attaches the group without moving the tail, so later Then calls attach to the same tail
        /// as this group.
        /// </summary>
        public void WhenAll(params Chainable[] chainables) {
            _lastAction.WhenAll(chainables);
        }

        /// <summary>
        /// Like WhenAll, this leaves the tail unchanged.
        /// </summary>
        public void Fork(Chainable chainable) {
            _lastAction.Fork(chainable);
        }
    }
}
