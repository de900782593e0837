/*
 * Builds a generic reward window on AhoyUpgrade. It lists a given list of RewardItem as rows of
 * item icon, name and amount, hides the "now available" header and keeps the base's common Share.
 */
using System.Collections.Generic;
using System.Linq;
using static api.R;
using state;
using system.fb;
using system.localization;
using ui.managers;
using ui.q.lego.alias;
using ui.x;
using ui.x.iface;
using ui.x.support;
using utils.lang;

namespace ui.layout.windows.ahoy {
    public class AhoyReward : AhoyUpgrade {
        private readonly List<RewardItem> _reward;

        public AhoyReward(List<RewardItem> reward) {
            _reward = reward;
        }
		
        protected override L Title() {
            return L.Wnd.Title.Congratulation;
        }

        protected override IObj TapeValue() {
            return X.HDiv(U.Content, null, 0, 0, 0, 0, 8)[new IObj[] {
                Txt.AhoyYellow(L.Wnd.Ahoy.Quest.Reward)
            }];
        }

        protected override List<Triplet<state.items.Item, L, L>> NowAvailable() {
            // Creates one row per reward in list order. Two rewards of the same type id give two
            // separate rows, and an empty list leaves the dark area without rows.
            return _reward.Select(r => new Triplet<state.items.Item, L, L> {
                First = GameState.OfTypeId(r.TypeId),
                Second = GameState.OfTypeId(r.TypeId).Name(),
                Third = (L)r.Amount
            }).ToList();
        }

        protected override bool ShowNowAvailableText() {
            return false;
        }
    }
}
