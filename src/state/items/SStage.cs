/*
 * Represents a map stage whose NumValue is 1 once unlocked and 0 while locked, as read from the
 * server's "unlocked" field. Two reactive flags compare the player's stock of the first
 * unlock-cost item with the required amount, and helpers build asset keys from the type id and
 * check mission completion.
 */
using System.Linq;
using library.item.libraryItem;
using library.root;
using ui.x.prop;
using utils.SimpleJSON;

namespace state.items
{
	public class SStage : SBaseItem<LibraryItemStage>
	{
		public readonly Prop<bool> UnlockMarker = null;
		public readonly Prop<bool> Chain = null;

		public SStage(LibraryItemStage libItem) : base(libItem)
		{
			// With no unlock cost both flags stay false for good; otherwise only the first cost
			// entry is compared.
			if (libItem.UnlockCost.Count == 0)
			{
				UnlockMarker = new AVar<bool>(false);
				Chain = new AVar<bool>(false);
				return;
			}
			CostItem unlockItem = LibItem.UnlockCost[0];
			Item thisItem = GameState.OfTypeId(unlockItem.TypeId);
			AAttr<int> thisNum = thisItem.NumValue;
			int needFragments = unlockItem.Amount;
			Prop<bool> unlockAvailable = thisNum.Map(h => h >= needFragments);
			// UnlockMarker means enough items while still locked, Chain means too few while still
			// locked; both turn false once unlocked.
			UnlockMarker = AFunc<bool>.Of(unlockAvailable, NumValue, (c, state) => c && state == 0);
			Chain = AFunc<bool>.Of(unlockAvailable, NumValue, (c, state) => !c && state == 0);
		}

		public string GetMapBack()
		{
			return "mission.fragments.s" + TypeId + ".back";
		}

		public string GetFragment(int ix)
		{
			return "mission.fragments.s" + TypeId + ".f" + ix;
		}

		public string GetRegionBack()
		{
			return "mission.map.back.s" + TypeId;
		}

		public bool IsUnlocked()
		{
			return NumValue.Get() == 1;
		}

		public bool IsCompleted()
		{
			// Only repeatable missions of this stage count; with none, All yields true.
			return GameState.ListAll<SMission>()
				.Where(m => m.LibItem.Repeatable == 1 && m.LibItem.StageId == TypeId)
				.All(m => m.NumValue.Get() == 1);
		}

		public override void UpdateFromJson(JSONNode node)
		{
			NumValue.Set(node["unlocked"].AsInt);
		}
	}
}
