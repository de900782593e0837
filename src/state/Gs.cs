/*
 * Routes typed change notifications to the state object registered for their discriminator and
 * passes on only the payload under "data". Discriminators with no registered handler are dropped
 * silently. The handlers are the shared GameState instances, reached through the properties below.
 */
using System.Collections.Generic;
using library.item;
using state.clan;
using state.utils;
using utils.lang;
using utils.SimpleJSON;

namespace state {

    public static class Gs {

        private static Dictionary<string, BaseState> _handlers = new Dictionary<string, BaseState> {
            { "ally.helpChanged", ClanHelp },
            { "mailbox", ClanMailState },
        };

        public static void HandleChange(JSONNode dataWrapper) {
            HandleChange(dataWrapper["type"].Value, dataWrapper);
        }

        public static void HandleChange(string discriminator, JSONNode data) {
            var node = data["data"];
            var handler = _handlers.GetOrNull(discriminator);
            if (handler == null) return;
            handler.Update(node);
        }

        public static ClanHelpState ClanHelp => GameState.ClanHelpState;

        public static ClanMailState ClanMailState {
            get { return GameState.ClanMailState; }
        }
    }

}
