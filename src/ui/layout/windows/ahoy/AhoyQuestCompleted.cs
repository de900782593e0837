/*
 * Builds a quest reward window on AhoyUpgrade, where each reward in the quest's library entry
 * becomes a row. The "now available" header is turned off, and Share posts a quest-complete entry.
 * The handler given to the constructor runs from OnClose.
 */
using System;
using System.Linq;
using library.rangedReward;
using state;
using state.items;
using system.fb;
using system.localization;
using ui.managers;
using ui.q.lego.alias;
using ui.x;
using ui.x.iface;
using ui.x.support;
using utils.lang;

namespace ui.layout.windows.ahoy {
    public class AhoyQuestCompleted : AhoyUpgrade {
        private readonly SQuest _quest;
        private readonly Action _handler;

        public AhoyQuestCompleted(SQuest quest, Action handler) {
            _quest = quest;
            _handler = handler;
        }
		
        protected override L Title() {
            return L.Wnd.Title.Ahoy.Quest;
        }

        protected override IObj TapeValue() {
            return X.HDiv(U.Content, null, 0, 0, 0, 0, 8)[new IObj[] {
                Txt.AhoyYellow(L.Wnd.Ahoy.Quest.Reward)
            }];
        }

        protected override System.Collections.Generic.List<Triplet<Item, L, L>> NowAvailable() {
            // Each row uses the rewarded item's state object for the icon and its name, and casts
            // the reward's Max value to text as the amount.
            return _quest.LibItem.Rewards.Select(r => new Triplet<Item, L, L> {
                First = GameState.OfTypeId(r.TypeId),
                Second = GameState.OfTypeId(r.TypeId).Name(),
                Third = (L)r.Max
            }).ToList();
        }

        protected override void ShareAction() {
            Share.Posting.QuestComplete(GetType().Name);
        }

        /// <summary>
        /// The stored handler runs each time the base calls OnClose.
        /// </summary>
        protected override void OnClose() {
            _handler();
        }

        protected override bool ShowNowAvailableText() {
            return false;
        }
    }
}
