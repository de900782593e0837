/*
 * Reward popup for clan help that shows a reward list given by the caller.
 */
using System.Collections.Generic;
using utils.lang;
using localization = system.localization;

namespace ui.layout.windows.reward
{
    public class ClanHelpRewardWindow : SimpleRewardWindow
    {
        /// <summary>
        /// Pairs of resource type id and amount, read by the base layout.
        /// </summary>
        private List<Pair<int, int>> _rewards;

        public ClanHelpRewardWindow(List<Pair<int, int>> rewards)
        {
            _rewards = rewards;
        }
        
        protected override localization.L Text()
        {
            return localization.L.Wnd.Clan.Reward;
        }

        protected override localization.L BtnTitle()
        {
            return localization.L.Btn.Clan.Help.Get;
        }

        /// <summary>
        /// Only closes the popup; nothing is marked as collected here.
        /// </summary>
        protected override void FarmHandler()
        {
            managers.MWindow.Pop();
        }

        protected override List<Pair<int, int>> Rewards()
        {
            return _rewards;
        }
    }
}
