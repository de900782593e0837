/*
 * The player's own chat message, either echoed back from the server or created locally while it
 * waits for delivery. Status 0 means waiting, 1 means failed and 2 means delivered.
 * Channel.SendMessage calls Update on success and SetFailed on a rejection or an error, then
 * redraws.
 */
using state.chat.message;
using ui.layout.windows.clans;
using ui.scene;
using system.localization;
using ui.rpc;
using ui.x;
using ui.x.iface;
using ui.x.support;
using utils.SimpleJSON;

namespace state.chat.message {
    public class PlainOutboxMessage : PlainMessage {
        public PlainOutboxMessage(JSONNode config, bool clanChat): base(config, clanChat) { }

        public PlainOutboxMessage(string msg, bool clanChat): base(msg, clanChat) { }

        /// <summary>
        /// Replaces the body and timestamp with the server's version, so UpdateMessages may move
        /// the message when it reorders by timestamp.
        /// </summary>
        public void Update(string body, int ts, int status) {
            Message = body;
            Timestamp = ts;
            Status = status;
        }

        public void SetFailed() {
            Status = 1;
        }

        /// <summary>
        /// Draw shows a wait icon for Status 0, an error icon for any other status except 2, and no
        /// icon once the message is delivered.
        /// </summary>
        public override IObj Draw() {
            return X.VDiv(U.Parent, U.Content, 56)[
                X.HDiv(U.Parent)[
                    Crest == -1 ? null : ui.layout.windows.clans.Crest.Tiny(Crest),
                    Crown ? X.Img("clan.icon.leader") : null,
                    Txt.AccentLeftEllipsis(L.Fixed(Username)),
                    Txt.Accent(FormatTimestamp())
                ],
                X.ImgSliced("ui.area.bubble_r", U.Parent, U.Content, 24, 12, 12, 12)[
                    X.HDiv(U.Parent, null, 0, 12, 0, 0, 0)[
                        Txt.NormalMultiline(L.Fixed(Message), U.Parent),
                        Status == 2 ? null : X.Img(Status == 0 ? "ui.chat.msg.wait" : "ui.chat.msg.error")
                    ]
                ]
            ];
        }
    }
}
