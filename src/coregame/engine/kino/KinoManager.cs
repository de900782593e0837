/*
 * Runs in-mission tutorial scenarios that are queued with AddScenario. Each On... event method
 * looks for the first queued scenario whose trigger has the matching class and passes that event's
 * test. A matching scenario is removed, logged as started and marked completed on the renderer,
 * and then its actions are turned into a Chainable. This way a scenario fires at most once.
 * DoAction sends each action by its type tag to a Do... method. That method either changes game
 * state and returns the matching animation, or only asks the renderer for an effect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using coregame.engine.action.impl;
using coregame.engine.ctx;
using coregame.engine.ext;
using coregame.engine.mapobject;
using coregame.engine.mapobject.impl;
using coregame.engine.skill;
using coregame.engine.tile;
using library.tutorialItem.tutorialItem;
using library.tutorialItem.tutorialItem.trigger;
using library.tutorialItem.tutorialItem.trigger.inMissionTrigger;
using library.tutorialItem.tutorialItemActions;
using library.tutorialItem.tutorialItemActions.tutorialItemActions;
using system.stat;
using utils.lang;

namespace coregame.engine.kino {
	using utils;

	public class KinoManager {

		private List<TutorialItemInMission> _active = new List<TutorialItemInMission>();

		public void AddScenario(TutorialItemInMission item) {
			_active.Add(item);
		}

		/// <summary>
		/// The runtime type must equal T exactly, so subclasses of T never match. Because the type
		/// check comes first, the cast inside the predicate is safe. Find returns the earliest
		/// added match when several qualify.
		/// </summary>
		private Chainable OnTrigger<T>(Predicate<T> predicate, Context ctx)
			where T : InMissionTrigger {
			// A skill-bound scenario stays active and is skipped when the player lacks that skill
			// (not bought in the shop), so it can fire later and does not hide the ones after it.
			TutorialItemInMission script = _active.Find(i =>
				i.Trigger.GetType() == typeof(T) && predicate.Invoke((T) i.Trigger)
				&& (i.Trigger.SkillTypeId == 0 || ctx.SkillManager.SkillsList.FindIndex(s => s.SkillId == i.Trigger.SkillTypeId) >= 0));
			// With no match the event yields an empty step and the queue is unchanged.
			if (script != null) {
				StatEvents.Global.TutorialEvent(script.ScenarioId, "_", "start");
				_active.Remove(script);
				ctx.Renderer.MarkScenarioCompleted(script);
				return RunActions(script.Actions, ctx);
			} else return ctx.Renderer.Empty();
		}

		public Chainable OnMissionStart(Context ctx) {
			return OnTrigger((InMissionTriggerStart t) => true, ctx);
		}

		public Chainable OnMissionEnd(Context ctx) {
			return OnTrigger((InMissionTriggerEnd t) => true, ctx);
		}

		public Chainable OnLowHealth(int health, int cap, Context ctx) {
			// Fires when health is at or below the threshold and cap is at least RequiredCap. For
			// example, with threshold 30 and RequiredCap 100, health 25 at cap 120 fires, but
			// health 31 does not.
			return OnTrigger((InMissionTriggerLowHealth t) => t.TriggerThreshold >= health && t.RequiredCap <= cap, ctx);
		}

		public Chainable OnTileStep(Tile location, Context ctx) {
			// Compares X and Y coordinates, not tile objects.
			return OnTrigger((InMissionTriggerTile t) => t.Tiles.Any(a => a.X == location.X && a.Y == location.Y), ctx);
		}

		public Chainable OnDie(int characterId, Context ctx) {
			return OnTrigger((InMissionTriggerDeath t) => t.Id == characterId, ctx);
		}

		private Chainable RunActions(List<TutorialItemActions> actions, Context ctx) {
			Chainable chainable = ctx.Renderer.Empty();
			// Groups are taken in ascending Order: orders 2, 1, 2 give the group for 1 first, then
			// a group of two actions for 2.
			foreach (var group in actions.GroupBy(a => a.Order).OrderBy(g => g.Key)) {
				var list = group.ToList(); // actions with the same order will be executed simultaneously
				// A lone action is passed directly; several are joined through WhenAll on a fresh
				// empty step.
				chainable.Then(list.Count == 1 ? DoAction(list[0], ctx) : ctx.Renderer.Empty().WhenAll(list.Select(a => DoAction(a, ctx)).ToArray()));
			}
			return chainable;
		}

		private Chainable DoAction(TutorialItemActions action, Context ctx) {
			// Each case downcasts to the action class for its tag. A tag outside these cases
			// throws ArgumentOutOfRangeException.
			switch (action.GetTutorialItemActionsType()) {
				case TutorialItemActionsType.OpenFog:
					return DoOpenMap(action as TutorialItemActionsOpenFog, ctx);
				case TutorialItemActionsType.MoveCamera:
					return DoMoveCamera(action as TutorialItemActionsMoveCamera, ctx);
				case TutorialItemActionsType.MoveCameraToHero:
					return DoMoveCameraToHero(action as TutorialItemActionsMoveCameraToHero, ctx);
				case TutorialItemActionsType.UseSkill:
					return DoUseSkill(action as TutorialItemActionsUseSkill, ctx);
				case TutorialItemActionsType.Move:
					return DoMove(action as TutorialItemActionsMove, ctx);
				case TutorialItemActionsType.Attack:
					return DoAttack(action as TutorialItemActionsAttack, ctx);
				case TutorialItemActionsType.Dialogue:
					return DoDialogue(action as TutorialItemActionsDialogue, ctx);
				case TutorialItemActionsType.Hide:
					return DoHide(action as TutorialItemActionsHide, ctx);
				case TutorialItemActionsType.Ani:
					return DoAni(action as TutorialItemActionsAni, ctx);
				case TutorialItemActionsType.Wait:
					return DoWait(action as TutorialItemActionsWait, ctx);
				case TutorialItemActionsType.Zoom:
					return DoZoom(action as TutorialItemActionsZoom, ctx);
				case TutorialItemActionsType.ShowHand:
					return DoShowHand(action as TutorialItemActionsShowHand, ctx);
				case TutorialItemActionsType.HandSkill:
					return DoHandSkill(action as TutorialItemActionsHandSkill, ctx);
				case TutorialItemActionsType.HideHand:
					return DoHideHand(action as TutorialItemActionsHideHand, ctx);
				case TutorialItemActionsType.ShowSwipe:
					return DoShowSwipe(action as TutorialItemActionsShowSwipe, ctx);
				case TutorialItemActionsType.EndMission:
					return DoEndMission(action as TutorialItemActionsEndMission, ctx);
				case TutorialItemActionsType.Arrow:
					return DoArrow(action as TutorialItemActionsArrow, ctx);
				case TutorialItemActionsType.Immortal:
					return DoImmortal(ctx);
				case TutorialItemActionsType.RunAutoPilot:
					return DoAutoPilot(ctx);
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		private Chainable DoHide(TutorialItemActionsHide action, Context ctx) {
			// A missing id gives an empty step. Otherwise the object is removed from its tile
			// before Hide builds its animation.
			MapObject item = ctx.IdPool.GetOrNull(action.Id);
			if (item == null) return ctx.Renderer.Empty();
			item.Location.RemoveObject(item);
			return item.Hide(ctx);
		}

		private Chainable DoUseSkill(TutorialItemActionsUseSkill action, Context ctx) {
			// Uses the first skill with that id from the skill manager's list; if the player lacks
			// it, nothing happens.
			Skill skill = ctx.SkillManager.SkillsList.Find(v => v.SkillId == action.SkillId);
			return skill == null ? ctx.Renderer.Empty() : skill.Apply(ctx);
		}

		private Chainable DoMoveCameraToHero(TutorialItemActionsMoveCameraToHero action, Context ctx) {
			return ctx.Renderer.CameraMove(ctx.Hero.Location.X, ctx.Hero.Location.Y);
		}

		private Chainable DoOpenMap(TutorialItemActionsOpenFog action, Context ctx) {
			Tile tile = ctx.GetTileOrNullAt(action.X, action.Y);
			return tile == null ? Q.Null : ext.Action.OpenMap(tile, action.Radius, true);
		}

		private Chainable DoMoveCamera(TutorialItemActionsMoveCamera action, Context ctx) {
			return ctx.Renderer.CameraMove(action.X, action.Y);
		}

		private Chainable DoMove(TutorialItemActionsMove action, Context ctx) {
			// Does nothing if the object or the tile is missing. The position changes through
			// MoveToLocation before the animation is chosen. The hero gets HeroMove and any other
			// object gets EnemyMove; a non-Character object makes the cast throw.
			MapObject item = ctx.IdPool.GetOrNull(action.Id);
			if (item == null) return ctx.Renderer.Empty();
			Tile loc = ctx.GetTileOrNullAt(action.X, action.Y);
			if (loc == null) return ctx.Renderer.Empty();

			item.MoveToLocation(loc);
			return item == ctx.Hero
				? ctx.Renderer.HeroMove((Character) item, loc)
				: ctx.Renderer.EnemyMove((Character) item, loc, true);
		}

		private Chainable DoAttack(TutorialItemActionsAttack action, Context ctx) {
			// Unlike DoMove and DoHide, there is no missing-object check here; both ids must
			// resolve to Characters.
			Character attacker = (Character) ctx.IdPool[action.AttackerId];
			Character target = (Character) ctx.IdPool[action.TargetId];

			return new AttackAction(attacker, target).Apply(ctx);
		}

		private Chainable DoDialogue(TutorialItemActionsDialogue action, Context ctx) {
			return ctx.Renderer.ShowStoryDialog(action.TextKey, action.NpcKey, action.Left);
		}

		private Chainable DoAni(TutorialItemActionsAni action, Context ctx) {
			// Off-map coordinates give a null tile, which is passed on as the location.
			return ctx.Renderer.ShowEffect(new effect.AniEffect(action.AssetKey), ctx.GetTileOrNullAt(action.X, action.Y));
		}

		private Chainable DoWait(TutorialItemActionsWait action, Context ctx) {
			// Converts milliseconds to seconds: an Ms of 1500 waits 1.5.
			return ctx.Renderer.Wait(action.Ms * 0.001);
		}

		private Chainable DoZoom(TutorialItemActionsZoom action, Context ctx) {
			return ctx.Renderer.Zoom(action.Normal);
		}

		private Chainable DoShowHand(TutorialItemActionsShowHand action, Context ctx) {
			return ctx.Renderer.ShowEffect(new effect.TutorHandEffect(true), ctx.GetTileOrNullAt(action.X, action.Y));
		}

		private Chainable DoHandSkill(TutorialItemActionsHandSkill action, Context ctx) {
			// The effect points at the skill's slot by its list index; a skill not in the list
			// gives -1.
			int index = ctx.SkillManager.SkillsList.FindIndex(s => s.SkillId == action.SkillTypeId);
			return ctx.Renderer.ShowEffect(new effect.SkillHandEffect(index), null);
		}

		private Chainable DoHideHand(TutorialItemActionsHideHand action, Context ctx) {
			return ctx.Renderer.ShowEffect(new effect.TutorHandEffect(false), null);
		}

		private Chainable DoShowSwipe(TutorialItemActionsShowSwipe action, Context ctx) {
			return ctx.Renderer.ShowEffect(new effect.HandSwipe(), null);
		}

		private Chainable DoEndMission(TutorialItemActionsEndMission action, Context ctx) {
			return ctx.Renderer.ShowEffect(new effect.EffectEndMission(), null);
		}

		private Chainable DoArrow(TutorialItemActionsArrow action, Context ctx) {
			return ctx.Renderer.ShowEffect(new effect.CompleteArrow(), null);
		}

		private Chainable DoImmortal(Context ctx) {
			// A state-only action: the hero becomes immortal at once and no animation step is
			// produced.
			ctx.Hero.Immortal();
			return ctx.Renderer.Empty();
		}

		private Chainable DoAutoPilot(Context ctx) {
			return ctx.Renderer.RunAutopilot();
		}

	}
}
