/*
 * Keeps one SLootBox per library lootbox and, on each server update, rebuilds the list of offered
 * boxes in library order. InitLib must run before UpdateState, which looks boxes up by type id.
 */
using System.Collections.Generic;
using System.Linq;
using library.lootBox;
using ui.scene;
using ui.x;
using ui.x.prop;
using utils.SimpleJSON;

namespace state.lootbox
{
	public class LootboxState
	{
		private readonly Dictionary<int, SLootBox> _items = new Dictionary<int, SLootBox>();

		public Prop<bool> LootboxMarker = null;

		public List<SLootBox> Items = new List<SLootBox>();

		public LootboxState()
		{
		}

		public void InitLib(List<LootBox> libItems)
		{
			foreach (LootBox lItem in libItems)
			{
				_items[lItem.TypeId] = new SLootBox(lItem);
			}
		
			// True while at least one box's marker is true.
			LootboxMarker = AList<bool>.Of(_items.Values.Select(v => v.Marker).ToList()).Map(l => l.Any(b => b));
		}

		public void UpdateState(JSONNode config)
		{
			foreach (SLootBox item in _items.Values)
			{
				// Every box is disabled first so boxes missing from the new config stay off; an
				// unknown typeId throws KeyNotFoundException at the lookup below.
				item.Disable();
			}
			Items.Clear();
			JSONArray array = config.AsArray;
			if (array != null)
			{
				foreach (JSONNode json in array)
				{
					int id = json["typeId"].AsInt;
					int ts = json["availableTimestamp"].AsInt;
					_items[id].Update(ts);
					Items.Add(_items[id]);
				}
			}

			// Sorting builds a new list, so callers holding the previous Items list do not see the
			// update.
			Items = Items.OrderBy(i => i.LibItem.Order).ToList();
		}
	}
}
