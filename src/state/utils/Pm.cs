/*
 * Gives shortcut access to the player's level resource.
 */
using ui.x.prop;
using state.items;
using source;

namespace state.utils
{
	public static class Pm // PlayerMe
	{
		public static SResource Level
		{
			get { return GameState.OfTypeId<SResource>((int) Stat.UserLevel); }
		}
	}
}
