/*
 * Reward popup for arena placement, listing the rewards held in the arena state and using the
 * arena button title.
 */
using System.Collections.Generic;
using state;
using ui.managers;
using utils.lang;
using localization = system.localization;

namespace ui.layout.windows.reward
{
    public class ArenaRewardWindow : SimpleRewardWindow
    {
        private readonly bool _onLogin;
        
        public ArenaRewardWindow(bool onLogin)
        {
            _onLogin = onLogin;
        }
        
        protected override localization.L Text()
        {
            return localization.L.Wnd.Arena.Reward.Place;
        }

        protected override localization.L BtnTitle()
        {
            return localization.L.Btn.Arena.Go;
        }

        /// <summary>
        /// Marks the reward as collected and closes this popup; the arena window opens next only
        /// when the popup was shown at login.
        /// </summary>
        protected override void FarmHandler()
        {
            GameState.ArenaState.SetRewardFarmed();
            MWindow.Pop();
            if (_onLogin) MWindow.Arena();
        }

        protected override List<Pair<int, int>> Rewards()
        {
            return GameState.ArenaState.Reward;
        }
    }
}
