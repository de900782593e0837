/*
 * Shows one collection's level, its bonuses now and at the next level, and the next level's cost,
 * with a button to buy that level. Content reads LevelInfo while building, shows the gold part of
 * the cost on the upgrade button and lists the other resources. BonusListLight's table sits
 * between the header and that list. The upgrade goes through RpcLock.CollectionUpgrade and closes
 * all windows when done; shortfalls open MWindow.MissingForCollection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ui.layout.windows.basic;
using ui.managers;
using ui.q.lego.@alias;
using ui.q.lego.windows;
using ui.q.lego.windows.brick;
using ui.q.types;
using ui.rpc;
using ui.x;
using ui.x.iface;
using ui.x.prop;
using ui.x.support;
using state;
using state.assetkey;
using state.items;
using state.reject;
using system.localization;
using utils.lang;
using U = ui.x.support.U;

namespace ui.layout.windows
{
	public class CollectionWindow : UntabbedWindowBase
	{
		/// <summary>
		/// Source of the name, level, bonuses and costs shown; set once in the constructor.
		/// </summary>
		private readonly SCollection _collection;

		public CollectionWindow(SCollection collection)
		{
			_collection = collection;
		}

		protected override int Width()
		{
			return 552;
		}

		protected override int Height()
		{
			return 502;
		}

		protected override L Title()
		{
			return _collection.Name();
		}

		protected override IObj WindowContent()
		{
			return Content();
		}

		private IObj Content()
		{
            // Gold is told apart from the other cost entries only by item type id, and one
            // predicate drives both the split and the gold lookup.
            System.Func<RejectEntry, bool> isGold = (el) => el.Item.TypeId == PermanentId.IdGold;
			// The cost is read once with Get, so the lists built from it stay as they were when
			// this layout was built.
			List<RejectEntry> upgradeCost = _collection.LevelInfo.NextLevelCost.Get();
            // Only the first gold entry counts; with none, this falls back to the default of
            // GetSingleValue's type and becomes the required amount on the upgrade button.
            var costInGold = upgradeCost.Filter(isGold).Select(el => el.Needed.GetSingleValue()).FirstOrDefault();
            List<RejectEntry> resourcesCost = upgradeCost.FilterNot(isGold).ToList();
 
            // The layout runs top to bottom: level header, bonus table, requirements block, action
            // button. Each non-gold cost shows as an icon button that opens MissingForCollection
            // for that entry, plus "have / needed" text; with no such cost, the same 166-high slot
            // holds a text instead. IsMaxLevel, read once, swaps the upgrade button for a dark
            // plate with a max marker. The upgrade button is enabled while the next level is not
            // rejected; a tap on it when disabled shows the main reject entry.
            return X.VDiv(
                p: U.Parent,
                content: U.Content,
                pb: 12d,
                pt: 12d,
                pl: 12d,
                pr: 12d,
                spacer: 0,
                childAnchor: null,
                childPivot: 1d,
                childProportions: 1d,
                childrenSide: 1)[
                X.HDiv(
                    p: U.Parent,
                    content: null,
                    pl: 0,
                    pb: 0,
                    pt: 0,
                    pr: 0,
                    spacer: 12,
                    childAnchor: null,
                    childrenSide: 1)[
                    Txt.Accent(L.Wnd.Level.Full),
                    ResInfo.Of("res.level.tiny", _collection.NumValue)],
                WinBlock.Spacer(8),
                BonusListLight(),
				resourcesCost.Count > 0
				? X.VDiv(
						p: U.Parent,
						content: 166,
						pb: 0,
						pt: 8,
						pl: 0,
						pr: 0,
						spacer: 12,
						childAnchor: null,
						childPivot: 1,
						childProportions: 1,
						childrenSide: 1)[
						Txt.Accent(L.Wnd.Collection.Upgrade.Requires),
						X.ImgSliced("ui.area.light", U.Parent, 118d)[
							X.HDiv(
								p: U.Content,
								content: null,
								pl: 0,
								pb: 0,
								pt: 0,
								pr: 0,
								spacer: 32,
								childAnchor: null,
								childrenSide: 1)[resourcesCost.Select(costEntry => X.VDiv(p: 64d, content: null, spacer: 0, childrenSide: 1)[
														X.Btn(assetKey: "ui.frame.small2",
																handler: () => {MWindow.MissingForCollection(costEntry, true);})[
																X.Img(costEntry.Item.AssetKey(AssetSize.Small), 0d, -1)],
														X.HDiv(
															p: U.Content,
															content: null,
															childrenSide: 1)[
																Txt.Accent(costEntry.Item.ValueFormatted),
																Txt.Accent(L.Fixed("/")),
																Txt.Accent(costEntry.Needed.GetSingleValue())]]
														).ToArray()]]]
						: X.Div(
							p: U.Parent,
							content: 166)[
							Txt.NormalMultilineCenter(L.Wnd.Ship.Do.Upgrade, U.Parent, U.Parent)],
                WinBlock.Spacer(12),
                _collection.LevelInfo.IsMaxLevel.Get() ?
                    X.ImgSliced(
                        "ui.btn.dark",
                        fixedWidth: 260,
                        pb: 4)[
                        X.ImgFixed("ui.marker.max", width: 20, pr: 0, relWidth: 1, relHeight: 1, anchor: Anchor.RightTop),
                        Txt.BtnDisabled(L.Btn.Improve)] :
                    Btn.GreenWithCost(
                        title: L.Btn.Improve,
                        enabled: _collection.LevelInfo.IsNextLevelRejected.Not(),
                        handler: () => { RpcLock.CollectionUpgrade(_collection, MWindow.PopAll); },
                        disabledHandler: () => {MWindow.MissingForCollection(_collection.LevelInfo.NextLevelMainReject.Get(), false);},
                        cost: GameState.OfTypeId(PermanentId.IdGold),
                        required: costInGold,
                        width: 260,
                        tag: "col_btn_upgrade")];
                        
		}
		
		/// <summary>
		/// Builds one row per bonus found at either level: name, current value, arrow marker, next
		/// value.
		/// </summary>
		private IObj BonusListLight()
        {
            List<Triplet<L, L, L>> list = new List<Triplet<L, L, L>>();
			List<Pair<SBonus, double>> curLevelBonuses = _collection.CurLevelBonuses.Get();
			List<Pair<SBonus, double>> nextLevelBonuses = _collection.NextLevelBonuses.Get();
			bool isMaxLevel = _collection.LevelInfo.IsMaxLevel.Get();
            // Bonuses from the current level come first, and new ones from the next level follow;
            // Distinct and the == lookups below both rely on SBonus equality.
            List<SBonus> targets = curLevelBonuses.Concat(nextLevelBonuses).Select(b => b.First).Distinct().ToList();
            
			foreach (var key in targets)
            {
                // A bonus missing at one level gets 0 from FirstOrDefault. For example, current
                // [(A,5),(B,3)] and next [(A,7),(C,2)] give rows A 5→7, B 3→0 and C 0→2.
                var curValue = curLevelBonuses.Where(b => b.First == key).Select(b => b.Second).FirstOrDefault();
				var nextValue = nextLevelBonuses.Where(b => b.First == key).Select(b => b.Second).FirstOrDefault();

				// At max level the third column shows the Max label whatever NextLevelBonuses
				// holds.
				list.Add(new Triplet<L, L, L>(
						key.Name(),
						L.Item.Bonus.Extravalue(key.TypeId, curValue),
						isMaxLevel ? L.Wnd.Max : L.Item.Bonus.Extravalue(key.TypeId, nextValue)));
			}

            return Area.Light(null, 96d)[
                X.VDiv(
					p : U.Parent,
					content : null,
					pb : 0,
					pt : 0,
					pl : 0,
					pr : 0,
					spacer : 8,
					childAnchor : null,
					childPivot : 1,
					childProportions : 1,
					childrenSide : 1)[ list.Select(p =>
                        X.HDiv(
                            p: U.Parent,
                            content: null,
                            pl: 0,
                            pb: 0,
                            pt: 0,
                            pr: 0,
                            spacer: 0,
                            childAnchor: null,
                            childrenSide: 1)[
                            Txt.AccentLeft(p.First, width: 220),
                            Txt.AccentCenter(text: p.Second),
                            X.Img("ui.marker.next", 0d, 1),
                            Txt.AccentCenter(text: p.Third)]).ToArray()]];
        }
	}
}
