/*
 * Decides whether a tutorial may start, and records completed non-repeatable tutorials by scenario
 * id in LocalStorage.LocalTutorial. CanRun applies its filters in order: already completed, split
 * group membership, then trigger requirements for after-mission items.
 */
using library.tutorialItem;
using library.tutorialItem.tutorialItem;
using state.checker;
using system.storage;

namespace tutor
{
	public static class TutorItemManager
	{
		public static bool CanRun(TutorialItem tutorialItem)
		{
			var scenarioId = tutorialItem.ScenarioId;
			
			if (!tutorialItem.Repeatable)
			{
				if (LocalStorage.LocalTutorial.Contains(scenarioId))
				{
					return false;
				}
			}

			var split = state.GameState.UserProfile.Splits;
			// SplitId 0 means there is no split filter. A user with no value for the split passes.
			// With split 7 and group [1,2], a user value of 3 fails.
			if (tutorialItem.Split.SplitId != 0)
			{
				if (split.ContainsKey(tutorialItem.Split.SplitId))
				{
					if (!tutorialItem.Split.Group.Contains(split[tutorialItem.Split.SplitId]))
					{
						return false;
					}
				}
			}

			if (tutorialItem is TutorialItemAfterMission)
			{
				var reqs = ((TutorialItemAfterMission) tutorialItem).Trigger.Requirements;
				if (!ReqChecker.CheckOk(reqs))
				{
					return false;
				}
			}

			return true;
		}

		public static void MarkCompleted(TutorialItem tutorialItem)
		{
			if (tutorialItem.Repeatable)
			{
				return;
			}

			// The list is read, appended to, and assigned back so that the storage setter runs.
			var list = LocalStorage.LocalTutorial;
			list.Add(tutorialItem.ScenarioId);
			LocalStorage.LocalTutorial = list;
		}
	}
}
