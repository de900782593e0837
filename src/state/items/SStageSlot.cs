/*
 * Holds a mission slot's current mission id, difficulty and refill time from the server, and
 * derives a countdown and a speed-up price from the server clock.
 */
using System;
using library.item.libraryItem;
using ui.scene;
using ui.x.prop;
using utils.SimpleJSON;

namespace state.items
{
	public class SStageSlot : SBaseItem<LibraryItemStageSlot>
	{
		public readonly AVar<int> Difficulty = new AVar<int>(0);
		public readonly Prop<int> SecondsToRefill;
		public readonly Prop<int> SpeedupCost;

		private int _refillTimestamp = 0;

		public SStageSlot(LibraryItemStageSlot libItem) : base(libItem)
		{
			SecondsToRefill = Ticker.ServerClock.Map(now => _refillTimestamp - now);
			// Free within AccelerateFreeSeconds; above it the cost is ceil((seconds/60)^0.98) with
			// a floor of 1, so 600 seconds cost ceil(9.55) = 10.
			SpeedupCost = SecondsToRefill.Map(seconds =>
				seconds <= GameState.LibSettings.AccelerateFreeSeconds ? 0 : Math.Max((int) Math.Ceiling(Math.Pow(seconds / 60.0, 0.98)), 1)
			);
		}

		public override string AssetKey(state.assetkey.AssetSize size)
		{
			switch (Difficulty.Get())
			{
				case 2: return "mission.slot.easy";
				case 3: return "mission.slot.normal";
				case 4: return "mission.slot.hard";
			}
			// Difficulties other than 2, 3 and 4, including the initial 0, have no asset and
			// throw.
			throw new InvalidOperationException("Unknown slot type");
		}

		public override void UpdateFromJson(JSONNode node)
		{
			NumValue.Set(node["missionId"].AsInt);
			Difficulty.Set(node["difficulty"].AsInt);
			_refillTimestamp = node["refillTimestamp"].AsInt;
		}

		public bool IsStageAvailable()
		{
			return GameState.OfTypeId<SStage>(LibItem.StageId).IsUnlocked();
		}
	}
}
