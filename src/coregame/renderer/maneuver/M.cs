/*
 * Factory for the maneuver kinds the renderer chains. Each method wraps one concrete maneuver and
 * returns it as a Chainable, so callers can link steps with Then, Fork and the join methods. The
 * tile variants convert grid coordinates to pixels through Conf.TileSize. Fade and Scale fall back
 * to linear easing when none is given.
 */
using coregame.engine.input;
using coregame.engine.skill;
using coregame.renderer.maneuver.raw;
using ui.x.iface;
using ui.x.prop;
using utils.lang;

namespace coregame.renderer.maneuver {
	public static class M {
		/// <summary>
		/// Completes on its first tick, so anything chained after it starts at once. Useful as a
		/// neutral result when there is nothing to show.
		/// </summary>
		public static Chainable Empty() {
			return new EmptyManeuver();
		}
		
		public static Chainable SkipFrames(int count) {
			return new SkipFramesManeuver(count);
		}

		/// <summary>
		/// Adds el to root when it runs and completes at once. Chain effects on el after this step
		/// so they start only once it is attached.
		/// </summary>
		public static Chainable Create(IObj root, IObj el) {
			return new CreateElementManeuver(root, el);
		}

		public static Chainable Destroy(IObj w) {
			return new RemoveElementManeuver(w);
		}

		public static Chainable WaitInput(
			Wrapper<Skill> usedSkill, 
			Wrapper<bool> manualComplete,
			AVar<bool> auto,
			System.Action<PlayerInput> handler) {
			return new WaitPlayerInputManeuver(
				usedSkill,
				manualComplete,
				auto,
				handler
			);
		}

		public static Chainable Wait(double duration) {
			return new WaitManeuver(duration);
		}

		/// <summary>
		/// The move starts from wherever el is when the maneuver activates, not where it was when
		/// built. A null easing becomes linear inside the maneuver.
		/// </summary>
		public static Chainable Move(IObj el, double x1, double y1, double duration, Easing easing = null) {
			return new MoveElementManeuver(el, x1, y1, duration, easing);
		}

		/// <summary>
		/// Like Move but with a random sideways swing along the way; it still ends exactly on the
		/// target.
		/// </summary>
		public static Chainable Push(IObj el, double x1, double y1, double duration, Easing easing = null) {
			return new PushManeuver(el, x1, y1, duration, easing);
		}

		public static Chainable CurveMove(IObj el, double duration, System.Func<double, double> xMap, System.Func<double, double> yMap) {
			return new CurveMoveManeuver(el, duration, xMap, yMap);
		}

		public static Chainable MoveCenter(FieldController controller, double x1, double y1, double duration) {
			return new MoveCenterManeuver(controller, x1, y1, duration);
		}

		public static Chainable Fade(IObj el, double toOpacity, double duration, Easing easing = null) {
			return new FadeElementManeuver(el, toOpacity, duration, easing ?? Easing.Linear);
		}

		public static Chainable Scale(IObj el, double fromScale, double toScale, double duration,
			Easing easing = null) {
			return new ScaleElementManeuver(el, fromScale, toScale, duration, easing ?? Easing.Linear);
		}

		/// <summary>
		/// Example: tile (2, 3) moves el to pixels (288, 432).
		/// </summary>
		public static Chainable MoveToTile(IObj el, int x, int y, double duration, Easing easing = null) {
			return Move(el, x * Conf.TileSize, y * Conf.TileSize, duration, easing);
		}

		public static Chainable PushToTile(IObj el, int x, int y, double duration, Easing easing = null) {
			return Push(el, x * Conf.TileSize, y * Conf.TileSize, duration, easing);
		}

		public static Chainable Lambda(System.Action action) {
			return new LambdaManeuver(action);
		}

		public static Chainable WaitCompleted() {
			return new WaitCompletedManeuver();
		}

		public static Chainable WaitCondition(System.Func<bool> predicate) {
            return new WaitConditionManeuver(predicate);
        }

		public static Chainable ShowStoryDialog(IObj pane, string text, string npcAssetKey, bool left) {
            return new ShowStoryDialogManeuver(pane, text, npcAssetKey, left);
        }

		public static ZoomManeuver Zoom(FieldController controller) {
			return new ZoomManeuver(controller);
		}

		public static Chainable ZoomTrap(IObj trap) {
			return new ZoomTrapManeuver(trap);
		}
		
		public static Chainable PvpAnimation(IObj root, engine.support.PlayerInfo attacker, engine.support.PlayerInfo defender) {
			return new PvpAnimationManeuver(root, attacker, defender);
		}
	}
}
