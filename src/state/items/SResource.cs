/*
 * Keeps a resource's server amount and, depending on TypeId, forwards some changes to profile
 * stats and events; TypeId 6 starts at 1 before server data arrives.
 */
using System.Collections.Generic;
using System.Linq;
using library.item.libraryItem;
using system.stat;
using state.wheretoget;
using state.reject;
using utils.SimpleJSON;
using Profile = system.stat.DStat.Profile;
using Misc = system.stat.DStat.Misc;
using StatEvents = system.stat.StatEvents;
using static state.GameState;

namespace state.items
{
	public class SResource : SBaseItem<LibraryItemResource>
	{
		private bool _loadedFromServer;

		public SResource(LibraryItemResource libItem) : base(libItem)
		{
			if (TypeId == 6)
			{
				NumValue.Set(1);
			}
		}

		public override void UpdateFromJson(JSONNode node)
		{
			var prev = NumValue.Get();
			// Captured before the flag is set, so the first update can be told apart from later
			// ones.
			var wasLoaded = _loadedFromServer;
			_loadedFromServer = true;

			NumValue.Set(node["amount"].AsInt);

			var current = NumValue.Get();

			if (TypeId == 3)
			{
				Profile.ChangeProfileValues(Misc.GetFieldFromResourceId(TypeId), current);
			}

			// Skipped on the first load from the server, so the initial value sends no team
			// level event.
			if (TypeId == 6 && wasLoaded && prev > 0)
			{
				Profile.ChangeProfileValues(Misc.GetFieldFromResourceId(TypeId), current);
				StatEvents.Complete.TeamLevel(current);
			}

			if (TypeId == 2)
			{
				Profile.ChangeProfileValues(Misc.GetFieldFromResourceId(TypeId), current);
				// Only drops are reported: going from 100 to 70 sends a spend of 30, while
				// increases send nothing.
				if (AuthCompleted && prev != current)
				{
					var diff = current - prev;
					if (diff < 0)
					{
						StatEvents.Spend.Resource(TypeId, System.Math.Abs(diff));
					}
				}
			}
		}

		public override List<ItemLocation> WhereToGet(RejectEntry requirement)
		{
			// TypeIds 6 and 1 both use the missions for 1; every other id searches its own.
			var missions = TypeId == 6 || TypeId == 1
				? MissionFinder.WhereToFind(1) : TypeId == 16 ? MissionFinder.WhereToFind(16) : MissionFinder.WhereToFind(TypeId);

			var locations = missions.Select(m => (ItemLocation) new MissionLocation(m)).ToList();

			if (TypeId == 3)
			{
				// TypeId 3 also offers a buy location for the single needed value of the
				// requirement.
				locations.Add(new BuyGoldLocation(requirement.Needed.GetSingleValue()));
			}

			return locations;
		}
	}
}
