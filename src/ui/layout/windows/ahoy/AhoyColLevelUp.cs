/*
 * Level-up popup for one collection, built on AhoyUpgrade. The title is keyed by the collection's
 * TypeId, the tape shows the level label beside NumValue, and sharing posts under this class's
 * runtime name.
 */
using ui.x;
using ui.x.iface;
using ui.x.prop;
using ui.x.support;
using state.items;
using utils.lang;
using system.fb;
using System.Collections.Generic;
using System.Linq;
using system.localization;
using L = system.localization.L;

namespace ui.layout.windows.ahoy{
	public class AhoyColLevelUp : AhoyUpgrade {
		readonly SCollection _col;

		public AhoyColLevelUp(SCollection col){
			_col = col;
		}

		protected override L Title() {
			return L.Wnd.Title.Ahoy.Levelup(_col.TypeId);
		}
		protected override IObj TapeValue() {
			return X.HDiv(U.Content, gap: 8)[
				Txt.AhoyYellow(L.Wnd.Level.Full),
				Txt.AhoyYellow(_col.NumValue.CastToT())
			];
		}
		/// <summary>
		/// Each next-level bonus pair becomes its item, the item's name, and a value text formatted
		/// from the item's TypeId and the pair's second member.
		/// </summary>
		protected override List<Triplet<Item,L,L>> NowAvailable() {
			return _col.NextLevelBonuses.Get().Select(bonus => new Triplet<Item, L, L>{
				First = bonus.First,
				Second = bonus.First.Name(), 
				Third = L.Item.Bonus.Value(bonus.First.TypeId, bonus.Second),
			}).ToList();
		}
		protected override void ShareAction() {
			Share.Posting.CollectionUpgraded(GetType().Name);
		}
	}
}
