/*
 * Covers the parent with a shaded button at z 100000 whose click does nothing; Destroy needs a
 * prior Show, which sets Root.
 */
using ui.q.types;
using ui.x;
using ui.x.iface;
using ui.x.prop;
using ui.x.support;
using UnityEngine.Events;

namespace ui.layout.windows.overlay
{
	public class Overlay
	{
		public Overlay() {
		}

		protected IObj Root { get; set; }

		public virtual void Show()
		{
			Root = X.BtnSliced(
				"ui.shade.black50", delegate {},
				U.Parent, U.Parent,
				0, 0, 0, 0, null, 1, 1, 1, 100_000
			);
			UiRoot.Add(Root);
		}

		public void Destroy()
		{
			Root.Destroy();
		}
	}
}
