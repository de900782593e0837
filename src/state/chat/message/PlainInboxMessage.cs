/*
 * A message from another player, built from server JSON, adding the sender id and level to the
 * shared plain-message fields. Draw lays out a header row of crest, level, optional leader icon,
 * name and time, with a bubble below it. Tapping the bubble requests that user's info through
 * RpcLock.UserInfo.
 */
using ui.layout.windows.clans;
using ui.x;
using ui.x.iface;
using ui.x.support;
using system.localization;
using ui.rpc;
using utils.SimpleJSON;

namespace state.chat.message {
    public class PlainInboxMessage : PlainMessage {
        protected int UserId;
        protected int Level;
        
        public PlainInboxMessage(JSONNode config, bool clanChat) : base(config, clanChat) {
            UserId = config["user"]["id"].AsInt;
            Level = config["user"]["level"].AsInt;
        }

        /// <summary>
        /// A crest of -1 means no clan, so the crest image is left out. The leader slot falls back
        /// to an empty div when there is no crown.
        /// </summary>
        public override IObj Draw() {
            return X.VDiv(U.Parent, U.Content, 0, 56)[
                X.HDiv(U.Parent)[
                    Crest == -1 ? null : ui.layout.windows.clans.Crest.Tiny(Crest),
                    X.Img("ui.marker.star"),
                    Txt.Accent((L) Level),
                    Crown ? X.Img("clan.icon.leader") : X.Div(),
                    Txt.AccentLeftEllipsis(L.Fixed(Username)),
                    Txt.Accent(FormatTimestamp())
                ],
                X.BtnSliced("ui.area.bubble", () => RpcLock.UserInfo(UserId), U.Parent, U.Content, 24, 12, 12, 12)[
                    Txt.NormalMultiline(L.Fixed(Message), U.Parent)
                ]
            ];
        }
    }
}
