/*
 * Two-tab ship window. Info lists the ship's current bonuses, and Upgrade lists each collection of
 * the current ship with its level and a button that opens that collection's window. The next-ship
 * button is enabled only when every such collection is at max level and the ship itself is not.
 * Confirming it runs RpcLock.ShipUpgrade, then clears the windows, returns to the village and
 * opens the new-ship window.
 */
using System.Linq;
using ui.layout.resource;
using ui.layout.windows.basic;
using ui.managers;
using ui.q.lego.@alias;
using ui.q.lego.windows;
using ui.q.types;
using ui.rpc;
using ui.x;
using ui.x.iface;
using ui.x.support;
using state.items;
using state;
using system.localization;
using tutor.tag;

namespace ui.layout.windows.collection
{
	public class ShipWindow : TabbedWindow
	{
		public ShipWindow() : base(true)
		{
		}

		protected override double TabWidth()
		{
			return 248d;
		}

		protected override int Width()
		{
			return 552;
		}

		protected override int Height()
		{
			return 760;
		}

		protected override L Title()
		{
			// The title is built from the ship item's current NumValue, read once.
			return L.Item.Ship.Name(GameState.OfTypeId(PermanentId.IdShip).NumValue.Get());
		}

		protected override void MakeTabs()
		{
			// Tabs are indexed in the order added here; ShipInfo's button sets TabIndex to 1, so
			// that value must follow this order.
			AddTab(L.Tab.Info, ShipInfo);
			AddTab(L.Tab.Upgrade, ShipUpgrade);
		}

		/// <summary>
		/// Each current bonus becomes a row: a framed icon with tooltip, its name, a flexible gap,
		/// and its value pushed to the right edge.
		/// </summary>
		private IObj ShipInfo()
		{
			return X.VDiv(
				p: U.Parent,
				content: U.Parent,
				pb: 12d,
				pt: 12d,
				pl: 12d,
				pr: 12d,
				spacer: 0d,
				childAnchor: null,
				childPivot: 1d,
				childProportions: 1d,
				childrenSide: 1)[
				Txt.Accent(L.Wnd.Collection.Bonuses.Current),
				WinBlock.Spacer(12d),
				Area.Light(U.Parent, 336d)[
					X.ScrollBox(
					   p: U.Parent,
					   content: U.Parent,
					   childrenAnchor: Anchor.MiddleTop)[
						X.VDiv(
							p: U.Parent,
							content: null,
							pb: 0,
							pt: 0,
							pl: 0,
							pr: 0,
							spacer: 12,
							childAnchor: null,
							childPivot: 1,
							childProportions: 1,
							childrenSide: 1)[SCollection.CurrentBonuses().Select((bonus) =>
								X.HDiv(
									p: U.Parent,
									content: null,
									pl: 0d,
									pb: 0d,
									pt: 0d,
									pr: 0d,
									spacer: 0d,
									childAnchor: null,
									childrenSide: 1)[
									Frame.SmallWithTooltip(bonus.First),
									WinBlock.Spacer(12d),
									Txt.Accent(bonus.First.Name()),
									WinBlock.FillSpacer(),
									Txt.Accent(L.Item.Bonus.Value(bonus.First.TypeId, bonus.Second))]).ToArray()]]],
				X.Div(
					p: U.Parent,
					content: U.Parent)[
					Txt.AccentMultilineCenter(L.Wnd.Ship.Do.Upgrade, U.Parent, U.Parent)],
				TagStorage.Tag(
					button: Btn.AlwaysGreen(L.Btn.Improve, () => { TabIndex = 1; }, 160d),
					tag: "upgrade")];
		}

		private IObj ShipUpgrade()
		{
			// All returns true for an empty list, so with no collections for the ship only the
			// ship's own max level decides. Example: three collections at max and the ship below
			// max give true; any collection below max gives false.
			bool toUpgrade = SCollection.ListForCurrentShip().All(c => c.LevelInfo.IsMaxLevel.Get()) && !GameState.OfTypeId<SCollection>(PermanentId.IdShip).LevelInfo.IsMaxLevel.Get();

			return X.VDiv(
				p: U.Parent,
				content: U.Parent,
				pb: 12d,
				pt: 12d,
				pl: 12d,
				pr: 12d,
				spacer: 0d,
				childAnchor: null,
				childPivot: 1d,
				childProportions: 1d,
				childrenSide: 1)[
				Area.Light(U.Parent, 372d)[
					X.ScrollBox(
						p: U.Parent,
						content: U.Parent,
						childrenAnchor: Anchor.MiddleTop)[
						X.VDiv(
							p: U.Parent,
							content: null,
							pb: 0,
							pt: 0,
							pl: 0,
							pr: 0,
							spacer: 12,
							childAnchor: null,
							childPivot: 1,
							childProportions: 1,
							childrenSide: 1)[SCollection.ListForCurrentShip().Select(
							col =>
								X.HDiv(
									p: U.Parent,
									content: null,
									pl: 0d,
									pb: 0d,
									pt: 0d,
									pr: 0d,
									spacer: 12d,
									childAnchor: null,
									childrenSide: 1)[
										Txt.AccentLeft(col.Name(), width: 200d),
										Txt.AccentRight(L.Fixed($"{col.NumValue.Get()}/{col.MaxLevel}"), width: null),
										TagStorage.Tag(
											X.BtnSliced(
												assetKey: "splash.btn.green",
												handler: () => {
														// PopAll runs first, so the collection window opens
														// on an emptied window stack instead of above this
														// one.
														MWindow.PopAll();
														MWindow.Collection(col);},
												width: 160d,
												height: null,
												padL: 0,
												padR: 0,
												padT: 0,
												padB: 4,
												alignment: null,
												scaleX: 1,
												scaleY: 1,
												opacity: 1d,
												z: 1,
												id: null,
												animate: true),
											tag: "col_"+col.TypeId)[Txt.BtnGreen(L.Btn.Improve)]]).ToArray()]]],
				X.Div(
					p: U.Parent,
					content: U.Parent)[
					Txt.NormalMultilineCenter(L.Wnd.Ship.Do.Upgrade, U.Parent, U.Parent)],
				Btn.Green(
					title: L.Btn.Ship.Next,
					enabled: toUpgrade,
					handler: () => { RpcLock.ShipUpgrade(() => {
															// In the upgrade callback the order is: close all
															// windows, switch to the village, then open the
															// new-ship window on top.
															MWindow.PopAll();
															MMain.Village();
															MWindow.NewShip();});},
					width: 330d,
					tag: "upgrade")];
		}
	}
}
