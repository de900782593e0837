/*
 * Implements IRenderer without producing any output. Every method that returns a Chainable hands
 * back the one DummyChainable held in _dummy, and every void method does nothing. DummyChainable
 * returns itself from QFork, QThen and QWhenAll, so chaining calls on that result keeps giving the
 * same object. As a result, engine code such as the actions in coregame.engine.action.impl can run
 * without anything being drawn, animated or awaited. All arguments are ignored, so these calls
 * change no tiles, map objects or hero state.
 */
namespace coregame.cli {
    using System.Collections.Generic;
    using coregame.engine.ctx;
    using coregame.engine.effect;
    using coregame.engine.mapobject;
    using coregame.engine.mapobject.impl;
    using coregame.engine.mission;
    using coregame.engine.skill;
    using coregame.engine.support;
    using coregame.engine.tile;
    using coregame.pvp;
    using library.tutorialItem;
    using utils.lang;

    public class CliRenderer : IRenderer {
    
        /// <summary>
        /// DummyChainable declares no fields, so sharing this one instance across every call
        /// carries no state from one call to the next.
        /// </summary>
        private readonly DummyChainable _dummy = new DummyChainable();
    
        /// <summary>
        /// The pvp flag is not read; pvp and non-pvp starts get the same dummy.
        /// </summary>
        public Chainable GetInitialChainable(bool pvp) {
            return _dummy;
        }
    
        /// <summary>
        /// Does nothing with the context; no fields here depend on it.
        /// </summary>
        public void InitContext(Context ctx) {}
    
        public Chainable CompleteMission(bool success, List<string> moves) {
            return _dummy;
        }
    
        public Chainable CompletePvp(List<Fighter> fighters, int forTeam, int winTeam, int deltaPlace, List<Pair<int, int>> rewards) {
            return _dummy;
        }
    
        public Chainable SpawnField(Tile center, List<Skill> skills, List<MissionEntry> goals, int width, int height,
            int mSpeed) {
            return _dummy;
        }
    
        public Chainable SpawnPvp(Tile center, List<Skill> skills, List<int> enemyTeam, int width, int height,
            PlayerInfo attacker, PlayerInfo defender) {
            return _dummy;
        }
    
        public Chainable RemoveFog(Tile tile) {
            return _dummy;
        }
    
        public Chainable ShowMapObject(MapObject mapObject) {
            return _dummy;
        }
    
        public Chainable HideMapObject(MapObject mapObject) {
            return _dummy;
        }
    
        public Chainable UpdateMapObject(MapObject mapObject) {
            return _dummy;
        }
    
        public Chainable ShowReward(List<int> typeIds, Tile location, bool pvpMode) {
            return _dummy;
        }
    
        /// <summary>
        /// Neither reads nor calls engine and does not block; the dummy is returned at once.
        /// </summary>
        public Chainable WaitPlayerInput(ICoreEngine engine) {
            return _dummy;
        }
    
        public Chainable Zoom(bool @default) {
            return _dummy;
        }
    
        public Chainable InvalidHeroMove(Character hero, int x, int y) {
            return _dummy;
        }
    
        public Chainable HeroMove(Character hero, Tile destination) {
            return _dummy;
        }
    
        public Chainable CameraMove(int targetX, int targetY) {
            return _dummy;
        }
    
        public Chainable EnemyMove(MapObject enemy, Tile destination, bool animated) {
            return _dummy;
        }
    
        /// <summary>
        /// The count is ignored, and no frames are actually skipped.
        /// </summary>
        public Chainable SkipFrames(int count) {
            return _dummy;
        }
    
        public Chainable Attack(Tile from, Tile to, Damage damage, AttackType type) {
            return _dummy;
        }
    
        public Chainable ShowTrap(Tile tile) {
            return _dummy;
        }
    
        public Chainable ShowDialog(string text) {
            return _dummy;
        }
    
        public Chainable ShowStoryDialog(string textKey, string npcAssetKey, bool left) {
            return _dummy;
        }
    
        public Chainable ShowEffect(UiEffect effect, Tile where) {
            return _dummy;
        }
    
        public Chainable HealCharacter(MapObject character) {
            return _dummy;
        }
    
        public Chainable AnimateSwords(Character hero) {
            return _dummy;
        }
    
        /// <summary>
        /// The duration is ignored; no time passes inside this call.
        /// </summary>
        public Chainable Wait(double duration) {
            return _dummy;
        }
    
        public Chainable SetTileHighlight(int color, Tile location) {
            return _dummy;
        }
    
        public Chainable UpdateTileBase(Tile location) {
            return _dummy;
        }
    
        public Chainable UpdateGoal(int id, int value) {
            return _dummy;
        }
    
        public Chainable RunAutopilot() {
            return _dummy;
        }
    
        public Chainable Empty() {
            return _dummy;
        }
    
        public Chainable UpdateSkillNode(Skill skill, bool enemy) {
            return _dummy;
        }
    
        public Chainable PushEnemy(MapObject enemy, Tile to) {
            return _dummy;
        }
    
        /// <summary>
        /// This void hook and the three that follow have empty bodies, so the completed tutorial
        /// item and any log or stat strings are dropped.
        /// </summary>
        public void MarkScenarioCompleted(TutorialItem item) {}
    
        public void Log(string value) {}
    
        public void Stat(string value) {}
    
        public void AllowComplete() {}
    }
}
