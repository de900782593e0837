/*
 * Builds the system.alliance chat notice. It keeps a localization key and a member name from the
 * JSON, and draws the localized text with that name above a formatted timestamp.
 */
using ui.q.types;
using ui.x;
using ui.x.iface;
using ui.x.support;
using utils.SimpleJSON;

namespace state.chat.message {
    public class MemberNotifyMessage : BaseMessage {
        private string _key;
        private string _memberName;
        
        public MemberNotifyMessage(JSONNode config) : base(config["id"].Value, config["ts"].AsInt) {
            _key = config["msg"]["key"].Value;
            _memberName = config["user"]["name"].Value;
        }
        
        public override IObj Draw() {
            return X.HDiv(U.Parent, U.Content, 0, 0, 0, 0, 12, Anchor.MiddleTop)[
                Txt.NormalMultiline(system.localization.L.OfKey(_key, _memberName), U.Parent),
                Txt.Accent(FormatTimestamp())
            ];
        }
    }
}
