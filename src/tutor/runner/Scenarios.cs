/*
 * Sorts loaded tutorial items into in-mission, after-win and after-loss lists, then picks which
 * ones run at mission events. Register must run before the lookups, and it calls Runner.Init, so
 * each Register call adds one more tick handler. In-mission items are handed to a caller's
 * handler, while after-mission items are started directly through Runner.Run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using library.tutorialItem.tutorialItem;

namespace tutor.runner
{
	public static class Scenarios
	{
		private static List<library.tutorialItem.tutorialItem.TutorialItemInMission> MissionItems = new List<library.tutorialItem.tutorialItem.TutorialItemInMission>();
		private static List<TutorialItemAfterMission> AfterMissionItems = new List<TutorialItemAfterMission>();
		private static List<TutorialItemAfterMissionLose> AfterMissionLose = new List<TutorialItemAfterMissionLose>();

		public static void Register(List<library.tutorialItem.TutorialItem> tutor)
		{
			foreach (var q in tutor)
			{
				switch (q.GetTutorialItemType())
				{
					case library.tutorialItem.TutorialItemType.InMission:
						MissionItems.Add(q as library.tutorialItem.tutorialItem.TutorialItemInMission);
						break;
					case library.tutorialItem.TutorialItemType.AfterMission:
						AfterMissionItems.Add(q as library.tutorialItem.tutorialItem.TutorialItemAfterMission);
						break;
					case library.tutorialItem.TutorialItemType.AfterMissionLose:
						AfterMissionLose.Add(q as library.tutorialItem.tutorialItem.TutorialItemAfterMissionLose);
						break;
					default:
						// An unknown type throws, and the items before it stay registered.
						throw new ArgumentOutOfRangeException();
				}
			}
			Runner.Init();
		}

		public static void RegisterMissionTutorials(int missionId ,Action<library.tutorialItem.tutorialItem.TutorialItemInMission> handler)
		{
			foreach (var e in MissionItems)
			{
				// Trigger MissionId 0 matches every mission.
				if (e.Trigger.MissionId == missionId || e.Trigger.MissionId == 0)
				{
					if (TutorItemManager.CanRun(e))
					{
						handler(e);
					}
				}
				
			}
		}

		public static void LoseMission(int id)
		{
			// The mission id is not used; the first runnable lose item in registration order is
			// the one that runs.
			var loses = AfterMissionLose.FirstOrDefault(TutorItemManager.CanRun);
			if (loses != null)
				Runner.Run(loses);
				
		}

		public static void CompleteMission(int id)
		{
			UnityEngine.Debug.Log("Complete mission " + id);
			// A runnable item tied to this mission wins; items with MissionId 0 are considered
			// only when none is found.
			var loses = AfterMissionItems.FirstOrDefault(e => e.Trigger.MissionId == id && TutorItemManager.CanRun(e));
			
			if (loses != null)
			{
				Runner.Run(loses);
				return;
			}

			loses = AfterMissionItems.FirstOrDefault(e => e.Trigger.MissionId == 0 && TutorItemManager.CanRun(e));
			
			if (loses != null)
			{
				Runner.Run(loses);
			}
			
		}
	}
}
