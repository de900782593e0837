/*
 * Builds a window root and adds it to UiRoot: subclasses supply the content, and the constructor
 * flags choose a bare container or a shaded backdrop that can close the window.
 */
using ui.managers;
using ui.q.types;
using ui.x;
using ui.x.iface;
using ui.x.support;
using UnityEngine.Events;
using static ui.x.X;

namespace ui.layout.windows
{
	public abstract class Popup
	{
		private readonly bool _canClose;
		private readonly bool _noShade;

		protected Popup(bool canClose, bool noShade = false)
		{
			_canClose = canClose;
			_noShade = noShade;
		}

		protected abstract IObj MakeContent();

		protected virtual bool Fade()
		{
			return true;
		}

		/// <summary>
		/// Z is layer * 2000 (layer 2 gives 4000); clicking the shade calls MWindow.Pop only if
		/// canClose was set.
		/// </summary>
		public void Show(int layer)
		{
			if (_noShade) {
				_root = Div(
					U.Parent, U.Parent,
					0, 0, 0, 0, null, 1, 1, layer * 2000
				)[MakeContent()];
			} else {
				_root = BtnSliced(
					Fade() ? "ui.shade.black50" : "ui.shade.white00", _canClose ? (UnityAction) MWindow.Pop : delegate {},
					U.Parent, U.Parent,
					0, 0, 0, 0, null, 1, 1, 1, layer * 2000
				)[
					BtnSliced(
						"ui.shade.white00", null,
						U.Content, U.Content
					)[
						MakeContent()
					]
				];
			}
			UiRoot.Add(_root);
		}

		private IObj _root;

		protected virtual void OnClose()
		{
		}

		/// <summary>
		/// Needs a prior Show, which alone sets _root; OnClose runs before the root goes.
		/// </summary>
		public void Destroy()
		{
			OnClose();
			_root.Destroy();
		}
	}
}
