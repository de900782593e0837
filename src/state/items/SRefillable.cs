/*
 * Models a resource that refills over time up to a capacity: server data sets the last amount and
 * the generation timestamp, and the watched value advances both locally.
 */
using System;
using library.item.libraryItem;
using ui.x.prop;
using utils;
using utils.SimpleJSON;
using static ui.x.prop.Ext;

namespace state.items
{
	public class SRefillable : SBaseItem<LibraryItemRefillable>
	{
		private int _lastAmount;
		private int _lastGenTimestamp;
		private int _timeToNext;

		public int Capacity;
		public Prop<int> SecondsToNext;

		public SRefillable(LibraryItemRefillable libItem) : base(libItem)
		{
		}

		public override void InitLibItem()
		{
			Capacity = LibItem.Capacity;
		}

		public override void UpdateFromJson(JSONNode item)
		{
			_lastGenTimestamp = (int) item["lastGenTimestamp"];
			_lastAmount = item["amount"].AsInt;
		}

		protected override AAttr<int> CreateValue()
		{
			var result = AWatch<int>.Watch(() =>
			{
				var time = UnixTime.Microtime();

				// Adds one unit and moves the timestamp forward by one duration when a full
				// duration has passed and capacity is not reached.
				if (time - _lastGenTimestamp > LibItem.GenerateDuration && _lastAmount < LibItem.Capacity)
				{
					_lastAmount += 1;
					_lastGenTimestamp += LibItem.GenerateDuration;
				}

				// Example: a duration of 300 with 120 elapsed leaves 180; SecondsToNext reads this
				// field, so it changes only when the amount watch runs.
				_timeToNext = (int) Math.Ceiling(LibItem.GenerateDuration - (time - _lastGenTimestamp));

				return _lastAmount;
			});

			SecondsToNext = AWatch<int>.Watch(() => _timeToNext);

			var alwaysChangesOnServer = new AAttr<int>(0);
			alwaysChangesOnServer.Listen(Ext.Cached(result, (a, b) => a != b));

			return alwaysChangesOnServer;
		}
	}
}
