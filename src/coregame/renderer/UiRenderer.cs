/*
 * Draws a mission or PvP duel on screen and turns each engine request into a Chainable step that
 * plays over time. The constructor builds a pane → zoomPane → root hierarchy. GetInitialChainable
 * hooks a per-frame handler that advances a scaled game clock and feeds it to the maneuver
 * storage. InitContext creates the field, which SpawnField or SpawnPvp and the tile and fog calls
 * then use. Map object visuals are kept by object id in _mapObjects. Player choices reach
 * WaitPlayerInput through shared wrappers and the static Auto flag. CompleteMission and
 * CompletePvp wait for rewards to finish, unhook the tick handler and hand off to the result flow.
 */
using System;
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
using UnityEngine;
using library.tutorialItem;
using coregame.renderer.maneuver.raw;
using coregame.renderer.state;
using state;
using system.localization;
using system.sound;
using ui.layout;
using ui.layout.core;
using ui.q.types;
using ui.rpc;
using ui.scene;
using ui.x;
using ui.x.iface;
using ui.x.prop;
using utils.lang;
using state.items;
using ui.managers;
using ui.x.support;
using coregame.renderer.maneuver;
using coregame.renderer.maneuver.storage;
using tutor;

namespace coregame.renderer {
	public class UiRenderer : IRenderer {

		/// <summary>
		/// Static, so the autoplay setting is shared by every renderer. The auto button toggles it,
		/// the full-pane shade and story dialogs clear it, RunAutopilot sets it, and
		/// WaitPlayerInput reads it.
		/// </summary>
		public static readonly AVar<bool> Auto = new AVar<bool>(false);

		/// <summary>
		/// Playback speed in percent, where 100 means 1x. The tick handler multiplies it by 0.01 to
		/// scale the clock. It is static, so the chosen speed carries over to the next renderer.
		/// </summary>
		private static AVar<int> _speed = new AVar<int>(100);

		private readonly ManeuverStorage _maneuverStorage = new ManeuverStorage();

		private readonly int _attemptId;

		private readonly int _missionId;

		private readonly int _slotId;

		private readonly SStage _stage;
		private UiField _field;
		private Header _header;
		private PvpHeader _pvpHeader;
		private ui.x.iface.IBtn _completeButton;

		private IObj _root;
		private IObj _zoomPane;

		private IObj _hand;
		private FieldController _camera;

		private readonly IObj _pane;
		private System.Action _tickHandler;

		public CoreFooter Footer;
		public PvpFooter PvpFooter;

		private ZoomManeuver _zoomer;

		private readonly Dictionary<int, MapObjectState> _mapObjects = new Dictionary<int, MapObjectState>();

		private readonly RewardController _rewardController;

		/// <summary>
		/// Game-clock seconds passed to _maneuverStorage.Tick. In PvE it grows faster or slower
		/// than real time depending on _speed.
		/// </summary>
		private double _coreTime;

		/// <summary>
		/// Upper limit for the speed button's cycle. SpawnField takes it from the mission, and
		/// SpawnPvp sets it to 1.
		/// </summary>
		private int _maxSpeed = 0;

		/// <summary>
		/// Set to true by the complete button created in AllowComplete, then read by the input
		/// wait.
		/// </summary>
		private readonly Wrapper<bool> _manualComplete = new Wrapper<bool>();

		/// <summary>
		/// Filled by UseSkillClick and read by the input wait in WaitPlayerInput.
		/// </summary>
		private readonly Wrapper<Skill> _lastUsedSkill = new Wrapper<Skill>();
		/// <summary>
		/// Set in the constructor, so the first tick's delta counts from construction time.
		/// </summary>
		private double _lastTick;

		public UiRenderer(int attemptId, int slotId, int missionId, int stageId, Stick stick) {
			_attemptId = attemptId;
			_missionId = missionId;
			_slotId = slotId;

			_stage = GameState.OfTypeId<SStage>(stageId);

			// _pane fills its parent and hosts screen-space controls. _root holds field content in
			// tile space and sits inside _zoomPane, and both are handed to FieldController.
			_pane = X.Div(U.Parent, U.Parent)[
				_zoomPane = X.Div()[
					_root = X.DivFixed(0, 0, null, 0, 0, 0, 0, 0, 0, 1, 1, " root")
				]
			];

			// The stick is optional. When it is given, its root is placed on the pane above the
			// zoomed content.
			if (stick != null) {
				_pane.Add(stick.GetRoot());
			}

			_rewardController = new RewardController(_root, _pane);
			_lastTick = UnityEngine.Time.time;
		}

		public IObj Pane => _pane;

		public void UseSkillClick(Skill skill) {
			_lastUsedSkill.Value = skill;
		}

		public Chainable GetInitialChainable(bool pvp) {
			var initial = new WaitCompletedManeuver();
			_maneuverStorage.AddSpecial(initial);

			// Per frame, real elapsed time is scaled and added to _coreTime. For example, at speed
			// 150 a 0.02 s frame adds 0.03 s. In PvP the factor is always 1, so the speed setting
			// has no effect.
			_tickHandler = () => {
				var time = Time.time;
				var passed = time - _lastTick;
				_lastTick = time;

				_coreTime += passed * (pvp ? 1 : _speed.Get() * 0.01);
				_maneuverStorage.Tick(_coreTime);
				_rewardController.Tick();
			};
			// The delegate is kept in a field so that CompleteMission, CompletePvp and the
			// end-mission effect can unsubscribe this same instance.
			Ticker.OnTick += _tickHandler;
			return initial;
		}

		public void InitContext(Context ctx) {
			// This must run before SpawnField, SpawnPvp, RemoveFog or the tile updates, all of
			// which dereference _field.
			_field = new UiField(ctx.Width, ctx.Height, ctx.Map, _root);
		}

		public Chainable CompleteMission(bool success, List<string> moves) {
			// Waits until the reward controller reports ready, then stops ticking, the joystick,
			// the footer and the header, and sends the result. The final wait of Double.MaxValue
			// keeps the chain from ever finishing.
			return M.WaitCondition(() => {
				return _rewardController.Ready();
			}).Then(M.Lambda(() => {
				Ticker.OnTick -= _tickHandler;
				ui.layout.core.TestJostick.Stop();
				Footer.Stop();
				_header.Shutdown();
				RpcLock.CompleteMission(_slotId, _missionId, _attemptId, moves);
			})).Then(M.Wait(Double.MaxValue));
		}

		/// <summary>
		/// Follows the same sequence as CompleteMission, but shuts down the duel header and opens
		/// the PvP result window instead.
		/// </summary>
		public Chainable CompletePvp(List<Fighter> fighters, int forTeam, int winTeam, int deltaPlace, List<Pair<int, int>> rewards) {
			return M.WaitCondition(() => {
				return _rewardController.Ready();
			}).Then(M.Lambda(() => {
				Ticker.OnTick -= _tickHandler;
				_pvpHeader.Shutdown();
				MWindow.CompletePvp(fighters, forTeam, winTeam, deltaPlace, rewards);
			})).Then(M.Wait(Double.MaxValue));
		}

		public Chainable SpawnField(Tile center, List<Skill> skills, List<MissionEntry> goals, int width, int height, int mSpeed) {
			_maxSpeed = mSpeed;
			_header = new Header(goals);

			// The frame is TileSize*width + 24 wide and is shifted by half a tile plus 12. Tiles
			// are placed by their centres at multiples of TileSize, so this leaves a 12-pixel
			// margin around the outer tile edges.
			var frame = X.ImgSlicedFixed("coregame.fringe.main", width * Conf.TileSize + 24, height * Conf.TileSize + 24, 0, 0, 0, 0, Anchor.LeftTop, -Conf.TileSize / 2.0 - 12, -Conf.TileSize / 2.0 - 12, 1, 1, 1201);
			var frameColor = _stage.LibItem.FrameColor;
			// The first three entries of FrameColor are used as red, green and blue bytes, and
			// alpha is always fully opaque.
			frame.Color = new Color32((byte)frameColor[0], (byte)frameColor[1], (byte)frameColor[2], (byte)255);
			_root.Add(frame);

			_camera = new FieldController(_root, _zoomPane, width, height);
			_zoomer = M.Zoom(_camera);

			var zoom = X.BtnFixed("coregame.zoom", () => {
				_zoomer.ToggleZoom();
			}, null, null, Anchor.RightBottom, 64, 140, 1, 100010);

			var auto = X.BtnFixed("coregame.auto.btn", () => {
				Auto.Set(!Auto.Get());
			}, null, null, Anchor.LeftBottom, 20, 172, 1, 100010)[
				X.ImgFixed("mission.marker.check", Auto, null, null, 0, 0, 0, 0, Anchor.RightBottom, null)
			];

			// Each click raises the speed by 50, clamped to the maximum. A click at the maximum
			// wraps back to 100. With a max of 220 the cycle is 100 → 150 → 200 → 220 → 100.
			var speed = X.BtnFixed("coregame.auto.frame", () => {
				var value = _speed.Get();
				if (value == _maxSpeed) {
					value = 100;
				}
				else {
					value += 50;
					if (value > _maxSpeed) value = _maxSpeed;
				}

				_speed.Set(value);
			}, null, null, Anchor.LeftBottom, 98, 176, 1, 100010)[
				X.HDiv(null, null, 0, 0, 0, 0, 6)[
					Txt.AhoyAccent(_speed.Map(v => L.Fixed($"{v * 0.01:0.0#}x"))),
					X.Img("coregame.auto.arrow", 0, 1)
				]
			];

			// A full-pane shade bound to Auto. Clicking anywhere on it clears Auto, which ends
			// autoplay.
			var turboMoveCanceler = X.BtnSlicedFixed("ui.shade.white00", Auto, () => {
				Auto.Set(false);
			}, null, 0, 0, U.Parent, U.Parent, 0, 0, 0, 0, null, 1, 1, 1, 1599);

			// Tile coordinates are converted to pixels by multiplying by TileSize before the
			// camera is centred.
			_camera.SetCenter(center.X * Conf.TileSize,center.Y*Conf.TileSize);

			// The zoom maneuver is chained after the zoom button is created, so zooming starts
			// only once the button exists.
			return _field.SpawnField().Fork(M.Create(_pane, auto))
				.Fork(M.Create(_pane, speed))
				.Fork(M.Create(_pane, turboMoveCanceler))
				.Fork(M.Create(_pane, zoom).Then(_zoomer));
		}

		public Chainable SpawnPvp(Tile center, List<Skill> skills,
			List<int> enemyTeam,
			int width, int height, PlayerInfo attacker, PlayerInfo defender) {
			// A maximum of 1 has no effect on the clock, because the tick handler ignores _speed
			// in PvP.
			_maxSpeed = 1;
			_pvpHeader = new PvpHeader(enemyTeam);
			

			var frame = X.ImgSlicedFixed("coregame.fringe.main", width * Conf.TileSize + 24, height * Conf.TileSize + 24, 0, 0, 0, 0, Anchor.LeftTop, -Conf.TileSize / 2.0 - 12, -Conf.TileSize / 2.0 - 12, 1, 1, 1201);
			var frameColor = _stage.LibItem.FrameColor;
			frame.Color = new Color32((byte) frameColor[0], (byte) frameColor[1], (byte) frameColor[2], (byte) 255);
			_root.Add(frame);

			_camera = new FieldController(_root, _zoomPane, width, height);
			_camera.SetCenter(center.X * Conf.TileSize, center.Y * Conf.TileSize);

			// Without an attacker, only the field is spawned and the duel intro animation is
			// skipped.
			if (attacker == null) {
				return _field.SpawnField();
			}

			return M.Empty().Fork(_field.SpawnField()).Then(M.PvpAnimation(_pane, attacker, defender));
		}

		public Chainable RemoveFog(Tile tile) {
			return _field.RemoveFog(tile.X, tile.Y);
		}

		public Chainable ShowMapObject(MapObject mapObject) {
			// Showing an object that is already shown returns an empty step and keeps its existing
			// state.
			var state = _mapObjects.GetOrNull(mapObject.Id);
			if (state != null) {
				return M.Empty();
			}
			
			var newState = MapObjectState.Of(mapObject, _stage);

			_mapObjects[mapObject.Id] = newState;

			return newState.Show(_root, mapObject.Location);
		}

		/// <summary>
		/// Hiding an unknown id does nothing. The entry is removed before the hide animation is
		/// returned, so a later ShowMapObject builds a fresh state.
		/// </summary>
		public Chainable HideMapObject(MapObject mapObject) {
			var state = _mapObjects.GetOrNull(mapObject.Id);
			if (state == null) {
				return M.Empty();
			}

			_mapObjects.Remove(mapObject.Id);
			return state.Hide();
		}

		public Chainable UpdateMapObject(MapObject mapObject) {
			var state = _mapObjects.GetOrNull(mapObject.Id);
			if (state == null) {
				return M.Empty();
			}
			return state.Update();
		}

		public Chainable ShowReward(List<int> typeIds, Tile location, bool pvpMode) {
			return _rewardController.RequireRewards(typeIds, location, pvpMode);
		}

		public Chainable WaitPlayerInput(ICoreEngine engine) {
			// On input, the speed-up hint is hidden and the input is forwarded to the engine.
			return M.WaitInput(_lastUsedSkill, _manualComplete, Auto, input => {
				Footer.HideSpeedUp();
				engine.FeedPlayerInput(input);
			});
		}

		public Chainable Zoom(bool @default) {
			return M.Lambda(() => {
				if (@default) {
					_zoomer.ZoomToNormal();
				}
				else {
					_zoomer.ZoomOut();
				}
			});
		}

		/// <summary>
		/// The dictionary indexer throws KeyNotFoundException if the hero's visual was never shown.
		/// </summary>
		public Chainable InvalidHeroMove(Character hero, int x, int y) {
			var root = _mapObjects[hero.Id].GetRoot();
			return M.MoveToTile(root, x, y, 0.22, Easing.InvalidMove);
		}

		/// <summary>
		/// The hero and the camera move in parallel over the same 0.22 s, and the camera target is
		/// given in pixels.
		/// </summary>
		public Chainable HeroMove(Character hero, Tile destination) {
			return Ext.WhenAll(M.Empty(),
				M.MoveToTile(_mapObjects[hero.Id].GetRoot(), destination.X, destination.Y, 0.22),
				M.MoveCenter(_camera, destination.X*Conf.TileSize, destination.Y*Conf.TileSize, 0.22)
				);
		}

		/// <summary>
		/// Moves the same way as the camera part of HeroMove, but over 1 second.
		/// </summary>
		public Chainable CameraMove(int targetX, int targetY) {
			return M.MoveCenter(_camera, targetX * Conf.TileSize, targetY * Conf.TileSize, 1);
		}

		public Chainable EnemyMove(MapObject enemy, Tile destination, bool animated) {
			if (!_mapObjects.ContainsKey(enemy.Id)) {
				Debug.Log("Id " + enemy.Id + " not found");
			}

			// When animated is false, the duration is 0, so the enemy jumps straight to the tile.
			return M.MoveToTile(_mapObjects[enemy.Id].GetRoot(), destination.X, destination.Y, animated ? 0.2 : 0);
		}

		public Chainable SkipFrames(int count) {
			return M.SkipFrames(count);
		}

		/// <summary>
		/// Positions are in tile units and angles in degrees. For Slash, the sword sits at the
		/// midpoint rotated 45° less than the strike direction. From (0,0) to (1,1), that gives
		/// position (0.5,0.5) and angle 0.
		/// </summary>
		public Chainable Attack(Tile from, Tile to, Damage damage, AttackType type) {
			var fps = Conf.DefaultFps;
			if (type == AttackType.Slash) {
				var sword = C.Ani(type.Animation, fps, (from.X + to.X) / 2.0, (from.Y + to.Y) / 2.0);
				sword.Angle = Math.Atan2(to.Y - from.Y, to.X - from.X) * 180 / Math.PI - 45;
				return M.Create(_root, sword).Fork(DamageText.Damage(_root, damage, to)).Then(M.Wait(0.2));
			}

			// These three types share one animation: the projectile starts at the source tile and
			// flies for 0.25 s. The hit effect and damage text are forked onto that flight.
			if (type == AttackType.Bullet || type == AttackType.Ball || type == AttackType.Tripleshot) {
				var bullet = C.Ani(type.Animation, fps, from.X, from.Y);
				bullet.Angle = Math.Atan2(to.Y - from.Y, to.X - from.X) * 180/Math.PI;
				var hit = C.Ani("ani.hitbullet", fps, to.X, to.Y);
				return M.Create(_root, bullet)
					.Fork(M.MoveToTile(bullet, to.X, to.Y, 0.25)
						.Fork(M.Create(_root, hit))
						.Fork(DamageText.Damage(_root, damage, to))
					);
			}

			if (type == AttackType.Sniper) {
				// Dividing the distance by 0.6 puts the sniper shot 0.6 tile from the shooter
				// along the line of fire. From (0,0) to (3,4), the distance is 5 and the start
				// point is (0.36,0.48).
				var length = Math.Sqrt((to.X - from.X) * (to.X - from.X) + (to.Y - from.Y) * (to.Y - from.Y)) / 0.6;
				var bullet = C.Ani(type.Animation, fps, from.X + (to.X - from.X) / length, from.Y + (to.Y - from.Y) / length);
				bullet.Angle = Math.Atan2(to.Y - from.Y, to.X - from.X) * 180 / Math.PI ;
				var hitSniper = C.Ani("ani.hitbullet", fps, to.X, to.Y);
				return 
					M.Create(_root, bullet).Then(M.Wait(0.2))
					.Fork(M.Create(_root, hitSniper))
					.Fork(DamageText.Damage(_root, damage, to));
			}

			// The lightning animation is centred between the two tiles, and the damage text is
			// forked after a 0.12 s wait.
			if (type == AttackType.Lightning) {
				var magic = C.Ani(type.Animation, fps, from.X + ( to.X - from.X)/2.0, from.Y + ( to.Y - from.Y)/2.0);
				magic.Angle = Math.Atan2(to.Y - from.Y, to.X - from.X) * 180 / Math.PI ;
				return M.Create(_root, magic)
					.Then(M.Wait(0.12))
							.Fork(DamageText.Damage(_root, damage, to));
			}
			// Any attack type not handled above throws.
			throw new ArgumentOutOfRangeException(nameof(type), type, null);
		}

		public Chainable ShowTrap(Tile tile) {
			// The mine image is created, scaled by the trap zoom, and destroyed when that
			// finishes.
			var it = C.ImgTiled("coregame.tile.mine", tile.X, tile.Y, 1400);
			return M.Create(_root, it).Then(M.ZoomTrap(it)).Then(M.Destroy(it));
		}

		public Chainable ShowDialog(string text) {
			throw new InvalidOperationException();
		}

		public Chainable ShowStoryDialog(string textKey, string npcAssetKey, bool left) {
			Auto.Set(false);
			return M.ShowStoryDialog(_pane, textKey, npcAssetKey, left);
		}

		/// <summary>
		/// Dispatches on the effect's runtime type. Types that match nothing, and hand effects that
		/// match none of their sub-cases, fall through to an empty step.
		/// </summary>
		public Chainable ShowEffect(UiEffect effect, Tile where) {
			if (effect is SimpleEffect simpleEffect) {
				var type = simpleEffect.type;
				if (type == EffectType.Heal) {
					return M.Create(_root, C.Ani("ani.heal", Conf.HealFps, @where.X, @where.Y));
				}
				if (type == EffectType.Explosion) {
					return M.Create(_root, C.Ani("ani.blast", Conf.BlastFps, @where.X, @where.Y)).Then(M.Wait(0.22));
				}
			}

			if (effect is AniEffect aniEffect) {
				var assetKey = aniEffect.AssetKey;
				return M.Create(_root, C.Ani(assetKey, Conf.DefaultFps, @where.X, @where.Y));
			}

			if (effect is PushEffect pushEffect) {
				var ani = C.Ani("ani.push", Conf.DefaultFps, @where.X, @where.Y);

				ani.Angle = pushEffect.Angle;
				return M.Create(_root, ani);
			}

			if (effect is DamageTextEffect damageTextEffect) {
				return DamageText.Damage(_root, damageTextEffect.damage, @where);
			}

			if (effect is HealTextEffect healTextEffect) {
				return DamageText.Heal(_root, healTextEffect.Value, @where);
			}

			// A hand is created only if none exists and destroyed only if one exists. Repeated
			// show or hide requests produce an empty step.
			if (effect is TutorHandEffect tutorHandEffect) {
				var show = tutorHandEffect.Show;
				if (show && _hand == null) {
					_hand = C.ImgTiled("ui.hand", @where.X, @where.Y, 1600);
					return M.Create(_root, _hand);
				}

				if (!show && _hand != null) {
					// _hand is reset to null here, so a later show creates a new hand.
					var oldHand = _hand;
					_hand = null;
					return M.Destroy(oldHand);
				}
			}

			else if (effect is HandSwipe handswipeEffect) {
				// The swipe hand starts at x = -300 and slides to 150 over 1.3 s, three times,
				// snapping back between passes. It is destroyed after the last pass.
				var hand = C.ImgAnchored("ui.tutor.hand", Anchor.Middle, 1600);
				var left = -300;
				var right = 150;
				hand.X = left;
				return M.Create(_pane, hand)
					.Fork(M.Move(hand, right, 0, 1.3).Then(M.Move(hand, left, 0, 0))
						.Then(M.Move(hand, right, 0, 1.3).Then(M.Move(hand, left, 0, 0)).Then(M.Move(hand, right, 0, 1.3).Then(M.Destroy(hand)))));
			}
			else if (effect is CompleteArrow completeEffect) {
				var arrow = X.ImgFixed("ui.tutor.arrow", null, null, 0, 0, 0, 0, Anchor.RightTop, null, 160, 150,1,1,270, 1600);
				return M.Create(_pane, arrow);
			}
			else if (effect is EffectEndMission endMissionEffect) {
				// Leaves the core scene directly for the village and marks the tutorial scenario
				// as done, without waiting for the reward controller.
				return M.Lambda(() => {
					Ticker.OnTick -= _tickHandler;
					ui.layout.core.TestJostick.Stop();
					MWindow.PopAll();
					MMain.Village();
					MHeader.Default();
					MFooter.Navigation(NavigationKind.InVillage);
					tutor.runner.Scenarios.CompleteMission(_missionId);
				});
			}

			else if (effect is SkillHandEffect skillHandEffect) {

				// Offsets the hand by 136 pixels per skill slot, with index 2 centred. Index 0
				// gives -272 and index 3 gives 136.
				var x = (skillHandEffect.Index - 2) * 136;

				_hand = X.ImgFixed("ui.tutor.hand", null, null, 0, 0, 0, 0, Anchor.MiddleBottom, null, x, 80, 1,1,-135, 1600);
				return M.Create(_pane, _hand);
			}

			else if (effect is SoundEffect soundEffect) {
				return M.Lambda(() => {
					Audio.CoreEffect(soundEffect.SoundKey);
				});
			}

			return M.Empty();
		}
		
		public Chainable HealCharacter(MapObject character) {
			// Only character and fighter states have a heal animation, so any other state returns
			// an empty step.
			var state = _mapObjects[character.Id];
			if (state is CharacterState characterState) {
				return characterState.HealHeartAni();
			}

			if (state is FighterState fighterState) {
				return fighterState.HealHeartAni();
			}

			return M.Empty();
		}

		public Chainable AnimateSwords(Character hero) {
			// The cast throws InvalidCastException if the visual for this id is not a
			// CharacterState.
			var characterState = (CharacterState)_mapObjects[hero.Id];

			return characterState.AnimateSwords();
		}

		public Chainable Wait(double duration) {
			return M.Wait(duration);
		}

		public Chainable SetTileHighlight(int color, Tile location) {
			return M.Lambda(() =>{
				_field.UpdateTileHighlight(location, color);
			});
		}

		public Chainable UpdateTileBase(Tile location){
			return M.Lambda(() =>{
				_field.UpdateTileBase(location);
			});
		}

		public Chainable UpdateGoal(int id, int value) {
			// Id -1 is reserved for the PvP move counter, and every other id is treated as a
			// mission goal.
			if (id == -1) {
				return _pvpHeader.UpdateMoves(value);
			}

			return _header.UpdateGoal(id, value);
		}

		public Chainable RunAutopilot()
		{
			// Enabling autopilot also resets playback to 1x.
			return M.Lambda(() =>{
				Auto.Set(true);
				_speed.Set(100);
			});
		}

		public Chainable Empty() {
			return M.Empty();
		}

		public Chainable UpdateSkillNode(Skill skill, bool enemy) {
			// The amount is read now rather than inside the lambda, so the node shows the value at
			// the time the step was built.
			var amount = skill.Amount;
			return M.Lambda(() => {
				PvpFooter.UpdateSkillNode(skill, amount);
				// A negative amount for an enemy skill marks its owner as dead in the duel header.
				if (amount < 0 && enemy) {
					_pvpHeader.SetDead(skill.PvpOwner.TypeId);
				}
			});
		}

		public Chainable PushEnemy(MapObject enemy, Tile to) {
			if (!_mapObjects.ContainsKey(enemy.Id)) {
				Debug.Log("Id " + enemy.Id + " not found");
			}

			return M.PushToTile(_mapObjects[enemy.Id].GetRoot(), to.X, to.Y, 0.2);
		}

		public void MarkScenarioCompleted(TutorialItem item) {
			TutorItemManager.MarkCompleted(item);
		}

		public void Log(string value) {
			Debug.Log(value);
		}

		public void Stat(string value) {
		}

		public void Stat() {
		}

		public void AllowComplete() {
			// The button is created only once, so repeated calls add no duplicates. A click sets
			// _manualComplete, which the input wait reads.
			if (_completeButton == null) {
				_completeButton = X.BtnFixed("ui.nav.map", () => {
					_manualComplete.Value = true;
				}, null, null, Anchor.RightTop, 20, 150, 1, 1600);

				_pane.Add(_completeButton);
			}
		}

	}
}
