/*
 * Calling ShowJournal has no effect because its body is empty.
 */
using state;
using state.items;

namespace ui.q.lego.windows
{
	public class Misc
	{
		public static void ShowJournal()
		{
		}
	}
}
