/*
 * Declares the operations a renderer offers to game code: setting up a mission or pvp field,
 * revealing fog, showing, hiding and moving map objects, attacks, dialogs, effects and rewards,
 * and ending a mission or match. Every member except InitContext, MarkScenarioCompleted, Log, Stat
 * and AllowComplete returns a Chainable, so each visual step comes back to the caller as a value.
 * Empty returns a Chainable with no further arguments.
 */
using System.Collections.Generic;
using System.Linq;
using coregame.engine.skill;
using coregame.engine.mapobject;
using coregame.engine.mapobject.impl;
using coregame.engine.effect;
using coregame.engine.tile;
using coregame.engine.ctx;
using coregame.pvp;
using library.tutorialItem;
using coregame.engine.mission;
using utils.lang;
using coregame.engine.support;

namespace coregame
{
    public interface IRenderer
    {
        Chainable GetInitialChainable(bool pvp);

        void InitContext(Context ctx);

        Chainable CompleteMission(bool success, List<string> moves);
        
        Chainable CompletePvp(List<Fighter> fighters, int forTeam, int winTeam, int deltaPlace, List<Pair<int, int>> rewards);

        /// <summary>
        /// Takes mission goals and a speed value, whereas SpawnPvp takes an enemy team and info for
        /// both the attacker and the defender.
        /// </summary>
        Chainable SpawnField(Tile center, List<Skill> skills, List<MissionEntry> goals, int width, int height, int mSpeed);

        Chainable SpawnPvp(Tile center, List<Skill> skills, List<int> enemyTeam, int width, int height, PlayerInfo attacker, PlayerInfo defender);
        
        Chainable RemoveFog(Tile tile);

        Chainable ShowMapObject(MapObject mapObject);

        Chainable HideMapObject(MapObject mapObject);

        Chainable UpdateMapObject(MapObject mapObject);

        Chainable ShowReward(List<int> typeIds, Tile location, bool pvpMode);

        /// <summary>
        /// Receives an ICoreEngine, whose only declared member, FeedPlayerInput, is the route for
        /// handing PlayerInput back to the engine.
        /// </summary>
        Chainable WaitPlayerInput(ICoreEngine engine);

        /// <summary>
        /// The @ prefix lets the C# keyword default serve as the parameter name.
        /// </summary>
        Chainable Zoom(bool @default);

        /// <summary>
        /// Takes raw x and y coordinates, whereas HeroMove takes a destination Tile.
        /// </summary>
        Chainable InvalidHeroMove(Character hero, int x, int y);

        Chainable HeroMove(Character hero, Tile destination);        

        Chainable CameraMove(int targetX, int targetY);

        Chainable EnemyMove(MapObject enemy, Tile destination, bool animated);

        Chainable SkipFrames(int count);

        Chainable Attack(Tile from, Tile to, Damage damage, AttackType type);

        Chainable ShowTrap(Tile tile);        
                
        Chainable ShowDialog(string text);
        
        Chainable ShowStoryDialog(string textKey, string npcAssetKey, bool left);

        /// <summary>
        /// The where tile defaults to null, so callers may leave it out.
        /// </summary>
        Chainable ShowEffect(UiEffect effect, Tile where = null);

        Chainable HealCharacter(MapObject character);

        Chainable AnimateSwords(Character hero);

        Chainable Wait(double duration);

        Chainable SetTileHighlight(int color, Tile location);

        Chainable UpdateTileBase(Tile location);
        
        Chainable UpdateGoal(int id, int value);
        
        Chainable RunAutopilot();

        Chainable Empty();

        Chainable UpdateSkillNode(Skill skill, bool enemy);
        
        Chainable PushEnemy(MapObject enemy, Tile to);

        void MarkScenarioCompleted(TutorialItem item);

        void Log(string value);
        
        void Stat(string value);
        
        void AllowComplete();
    }
}
