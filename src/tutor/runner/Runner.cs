/*
 * Plays a tutorial's actions one at a time through a state machine that Init hooks onto
 * Ticker.OnTick. _status holds the state: 0 is idle, 1 advances on the next tick, 2 takes the next
 * action, 3 stays put until Ready sets 1, and 4 waits for the "spinner" tag to disappear. Run
 * marks the item completed, shades the screen, queues the actions and sets state 1.
 */
using System;
using System.Collections.Generic;
using library.tutorialItem;
using ui.layout.windows.overlay;
using ui.managers;
using ui.scene;
using UnityEngine;

namespace tutor.runner
{
	public static class Runner
	{
		private static int _status;
		private static int _scenarioId;
		private static int _statCounter;
		private static readonly Queue<library.tutorialItem.tutorialItemActions.tutorialItemActions.TutorialItemActionsMetagame> _actionQueue = new Queue<library.tutorialItem.tutorialItemActions.tutorialItemActions.TutorialItemActionsMetagame>();

		public static void Run(TutorialItem tutorItem)
		{
			// Completion is recorded before any action runs, so an aborted scenario still counts
			// as done.
			TutorItemManager.MarkCompleted(tutorItem);
			MOverlay.Shade();
			// The queue is not cleared here, so a Run during another scenario appends to that
			// scenario's remaining actions.
			foreach(var q in tutorItem.Actions)
			{

				_actionQueue.Enqueue(q as library.tutorialItem.tutorialItemActions.tutorialItemActions.TutorialItemActionsMetagame);
			}

				_scenarioId = tutorItem.ScenarioId;
			_statCounter = 0;
			_status = 1;
		}

		public static void Ready()
		{
			_status = 1;
		}

		public static void Init()
		{
			Ticker.OnTick += () =>
			{
				switch (_status)
				{
					case 0:
					{
						break;
					}
					case 1:
					{
						// Waits one extra tick before taking an action.
						_status = 2;
						break;
					}
					case 2:
					{
						if (_actionQueue.Count > 0)
						{
							var nextActionTag = _actionQueue.Peek();
							// If a tagged action's button is not registered in TagStorage, the
							// whole scenario ends and a force-end event is reported with that
							// action's SKey.
							if (nextActionTag.Tag.Length > 0 && !tag.TagStorage.HasTag(nextActionTag.Tag))
							{
								// execution aborted
								system.stat.StatEvents.Global.TutorForceEndEvent(_scenarioId, nextActionTag.SKey);
								_actionQueue.Clear();
								MOverlay.Unshade();
								_status = 0;
								return;
							}
							var nextAction = _actionQueue.Dequeue();
							// A "spinner" action is not executed; it only parks the runner in
							// state 4.
							if (nextAction.Tag == "spinner")
							{
								_status = 4;
							}
							else
							{
								new TutorAction(nextAction).Execute();
								_status = 3;
							}
							StatAction(nextActionTag);
						}
						else
						{
							MOverlay.Unshade();
							// Completion is reported once; zeroing _scenarioId also stops
							// StatAction from reporting further events.
							if (_scenarioId > 0)
							{
								system.stat.StatEvents.Global.TutorialCompleteEvent(_scenarioId);
								_scenarioId = 0;
							}
							_status = 0;
						}

						break;
					}
					case 3:
					{
						// running
						break;
					}
					case 4:
					{
						if(!tag.TagStorage.HasTag("spinner")) _status = 1;
						break;
					}
				}

			};
		}

		private static void StatAction(library.tutorialItem.tutorialItemActions.TutorialItemActions action)
		{
			if (_scenarioId <= 0) return;
			_statCounter++;
			// The id is the action's SKey, or "i" plus a running count when SKey is empty; for
			// example, the third reported action without a key gets "i3".
			var actionId = action.SKey == string.Empty ? "i" + _statCounter : action.SKey;
			system.stat.StatEvents.Global.TutorialEvent(_scenarioId, actionId , action.Type);
		}
	}
}
