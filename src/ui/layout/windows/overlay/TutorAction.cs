/*
 * Runs one metagame tutorial step: a standalone dialogue, or an arrow and optional dialogue beside
 * a tagged button whose Intercept receives Complete. Complete clears the arrow and dialogue, puts
 * the button's z back and calls Runner.Ready.
 */
using library.tutorialItem.tutorialItemActions.tutorialItemActions;
using library.tutorialItem.tutorialItemActions.tutorialItemActions.metagame;
using system.localization;
using tutor.runner;
using tutor.tag;
using ui.q.types;
using ui.x;
using ui.x.iface;
using ui.x.prop;
using ui.x.support;
using static ui.q.lego.windows.WinBlock;
using static ui.x.X;

namespace ui.layout.windows.overlay
{
	public class TutorAction
	{
		private readonly TutorialItemActionsMetagame _action;
		private IBtn _btn;

		public TutorAction(TutorialItemActionsMetagame action)
		{
			_action = action;
		}

		public void Execute()
		{
			string tag = _action.Tag;
			string text = _action.TextKey;
			// An empty tag means there is no target: the dialogue goes at y 0, and clicking it
			// finishes the step.
			if (tag.Length == 0) {
				MakeDialogue(_action.NpcAssetKey, _action.TextKey, 0, true);
				return;
			}
			_btn = TagStorage.Find(tag);
			// The old z is kept so Complete can restore it; 100002 matches the arrow and sits
			// above the dialogue's 100001.
			_oldZ = _btn.Z;
			_btn.Z = 100_002;
			_btn.Intercept(Complete);
			double x = _btn.ScreenX;
			double y = _btn.ScreenY;
			// Top is forced, or chosen for Default when y > 0: at y 200 the arrow goes to 50 and
			// the dialogue to -100, and the arrow is not turned.
			bool top = _action.TutorDialogueVPos == TutorDialogueVPos.Top || _action.TutorDialogueVPos == TutorDialogueVPos.Default && y > 0;
			MakeArrow(x, top ? y - 150 : y + 150, !top);
			if (text.Length > 0) {
				MakeDialogue(_action.NpcAssetKey, _action.TextKey, top ? y - 300 : y + 300, false);
			}
		}

		private int _oldZ;

		private IObj _dialogue;
		private void MakeDialogue(string npcKey, string textKey, double y, bool complete)
		{
			_dialogue = HDivFixed(
				U.Parent, U.Content,
				12, 12, 0, 0, 12,
				null, 0, y, 100_001)[
					Img("ui.frame.metal")[
						Img(npcKey)],
					BtnSliced(
						"ui.area.bubble", delegate {
                                // In a targeted step, the bubble click only dismisses itself; the
                                // step waits for the button.
                                if (complete) {
                                    Complete();
                                } else {
                                    _dialogue.Destroy();
                                    _dialogue = null;
                                }
						}, U.Parent, U.Content)[
						VDiv(U.Parent, null, 24, 12, 12, 12, 12)[
							Txt.AccentMultiline(L.OfKey(textKey), U.Parent),
							Spacer(8),
							Txt.Normal(L.Coregame.Click.To.Continue)]]];
			UiRoot.Add(_dialogue);
		}

		private IObj _arrow;
		private void MakeArrow(double x, double y, bool rotate)
		{
			_arrow = ImgFixed("ui.tutor.arrow", null, null, 0, 0, 0, 0, null, null, x, y, 1, 1, rotate ? 180 : 0, 100_002);
			UiRoot.Add(_arrow);
		}

		private void Complete()
		{
			if (_dialogue != null) {
				_dialogue.Destroy();
			}
			if (_arrow != null) {
				_arrow.Destroy();
			}
			if (_btn != null) {
				_btn.Z = _oldZ;
			}
			Runner.Ready();
		}
	}
}
