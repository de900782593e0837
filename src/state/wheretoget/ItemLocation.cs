/*
 * Defines entries for a list of places to obtain an item. Each subclass stores one source and
 * builds a UI row in Content(): a text block plus a button that opens the matching window. The
 * sources are missions or stage slots, collections, forging from a previous-level item, and buying
 * gold.
 */
using system.localization;
using ui.managers;
using state.items;
using ui.q.lego.@alias;
using ui.q.lego.windows;
using ui.layout.resource;
using ui.x;
using ui.x.iface;
using ui.x.support;
using ui.q.types;

namespace state.wheretoget
{
	public abstract class ItemLocation
	{
		protected ItemLocation()
		{
		}

		public abstract IObj Content();
	}

	public class MissionLocation : ItemLocation
	{
		private readonly Item _mission;
		public MissionLocation(Item mission) {
			_mission = mission;
		}

		public override IObj Content() {
			var isSlot = _mission is SStageSlot;
			// _mission must be an SStageSlot or an SMission; any other Item subtype makes this
			// cast throw.
			var stageId = isSlot ? ((SStageSlot) _mission).LibItem.StageId : ((SMission) _mission).LibItem.StageId;
			// The button is enabled for a slot when its stage is available. For a mission, &&
			// binds inside the false branch of ?:, so both IsAvailable and IsStageAvailable must
			// hold.
			return Area.Light()[X.HDiv(U.Parent)[
				X.VDiv(U.Parent)[
					Txt.AccentLeft(GameState.OfTypeId(_mission.TypeId).Name()),
					X.HDiv(U.Parent, null, 0, 0, 0, 0, 0, Anchor.LeftMiddle)[
						Txt.NormalLeft(L.Fixed("("), U.Default), 
						Txt.NormalLeft(GameState.OfTypeId(stageId).Name(), U.Default), 
						Txt.NormalLeft(L.Fixed(")"), U.Default)]],
				Btn.WhereToGet(L.Btn.Getres.Mission, 
					isSlot ? ((SStageSlot) _mission).IsStageAvailable() : ((SMission) _mission).IsAvailable() &&
					((SMission) _mission).IsStageAvailable(), 
					() => MWindow.SlotOrMissionPreview(_mission), 140
				)
			]];
		}
	}

	public class CollectionLocation : ItemLocation
	{
		private readonly SCollection _col;
		private readonly int _requiredLevel;
		public CollectionLocation(SCollection col, int requiredLevel) {
			_col = col;
			_requiredLevel = requiredLevel;
		}

		/// <summary>
		/// Shows the collection name and the level passed to the constructor; the button is always
		/// enabled and opens that collection.
		/// </summary>
		public override IObj Content() {
			return Area.Light()[X.HDiv(U.Parent)[
				X.VDiv(U.Parent)[
					Txt.AccentLeft(_col.Name()),
					X.HDiv(U.Parent)[
						Txt.Accent(L.Fixed("- ")),
						Txt.Accent(L.Wnd.Level.Full), 
						Txt.AccentLeft((L) _requiredLevel)]],
				Btn.AlwaysGreen(L.Btn.Getres.Collection, () => MWindow.Collection(_col), 140)]];
		}
	}

	public class ForgeLocation : ItemLocation
	{
		private readonly SHeroItem _item;
		public ForgeLocation(SHeroItem item) {
			_item = item;
		}

		public override IObj Content() {
			// The row shows the previous-level item and an x2 label. Crafting pops the current
			// window first and then loads that item into the forge.
			var prevItem = state.equip.EquipUtils.GetPrevLevelItem(_item);
			return Area.Light(null, 84)[X.HDiv(U.Parent, null, 0, 0, 0, 0, 12)[
				Txt.Accent(L.Wnd.Equip.Forge),
				Frame.SmallWithTooltip(prevItem),
				Txt.AccentLeft(L.Wnd.Equip.X2),
				Btn.AlwaysGreen(L.Btn.Equip.Craft, () => {
					MWindow.Pop();
					GameState.Forge.SetupItem(prevItem);
				}, 140)
			]];
		}
	}

	public class BuyGoldLocation : ItemLocation
	{
		private int _required;
		public BuyGoldLocation(int required) {
			_required = required;
		}

		/// <summary>
		/// The button opens the gold purchase with the required amount given at construction.
		/// </summary>
		public override IObj Content() {
			return Area.Light()[X.HDiv(U.Parent)[
				Txt.AccentMultiline(L.Wnd.Howtoget.Buygold, U.Parent, U.Default),
				WinBlock.Spacer(12),
				Btn.AlwaysGreen(L.Btn.Getres.Gold, () => MWindow.BuyGold(_required), 140)]];
		}
	}
}
