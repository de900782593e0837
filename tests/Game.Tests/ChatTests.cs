using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class ChatTests
    {
        /// <summary>The active objects of each `dump`, in order.</summary>
        [Fact]
        public void ChatSendsOncePerThreeSecondsAndMailDeclines()
        {
            var d = Play.Dumps(Play.Run(Play.Server(),
                "frames 600", "tap ui.chat.icon", "frames 60", "dump",
                "tap ui.shade.white00", "type hi", "tap T_BTN_CHAT_SEND", "frames 30", "dump",
                "tap ui.shade.white00", "type again", "tap T_BTN_CHAT_SEND", "frames 5", "dump",
                // The first tap closes the tooltip.
                "tap T_TAB_CHAT_CLAN", "tap T_TAB_CHAT_CLAN", "frames 30", "dump",
                "tap ui.chat.mail", "frames 60", "dump",
                "tap T_BTN_CLAN_REQUEST_DECLINE", "frames 30", "tap T_BTN_CLAN_REQUEST_DECLINE", "frames 30", "dump"));

            Assert.Contains("\"T_WND_TITLE_CHAT\"", d[0]);
            Assert.Contains("\"hello\"", d[0]);
            Assert.Contains("\"Bob\"", d[0]);
            // The own bubble is confirmed by the reply: no wait icon.
            Assert.Contains("\"hi\"", d[1]);
            Assert.DoesNotContain("[ui.chat.msg.wait]", d[1]);
            // Within 3 s Send is the dark one: it tells to wait and sends nothing.
            Assert.Contains("\"T_WND_CHAT_WAIT\"", d[2]);
            Assert.Single(Regex.Matches(d[2], "\"again\""));
            Assert.Single(Regex.Matches(d[2], "\"hi\""));
            Assert.Contains("\"T_WND_CLAN_NOTINCLAN\"", d[3]);
            Assert.Contains("\"T_TAB_MAIL\"", d[4]);
            Assert.Contains("\"Ann\"", d[4]);
            Assert.Contains("\"T_WND_CLAN_REQUEST_TO_CLAN\"", d[4]);
            Assert.Contains("\"T_WND_MAIL_EMPTY\"", d[5]);
            Assert.DoesNotContain("\"Ann\"", d[5]);
            // The mail marker goes; the chat one stays for the unread world message.
            Assert.Equal(2, Regex.Matches(d[4], @"\[ui.chat.marker\]").Count);
            Assert.Single(Regex.Matches(d[5], @"\[ui.chat.marker\]"));
        }

        [Fact]
        public void BanLocksSendAndNoPushShowsDisconnect()
        {
            // A ban reply: the bubble fails, and after the 3 s throttle Send stays the dark one,
            // whose tap tells the ban's notice.
            var banned = Play.Dumps(Play.Run(
                Play.Server(("GAME_SERVER_REPLIES", """{"chatMessage": {"ts": "$now+60", "notice": "T_CHAT_BANNED"}}""")),
                "frames 600", "tap ui.chat.icon", "frames 60", "tap ui.shade.white00", "type hi", "tap T_BTN_CHAT_SEND",
                "frames 1000", "tap ui.btn.dark", "frames 5", "dump"))[0];
            Assert.Contains("\"hi\"", banned);
            Assert.Contains("[ui.chat.msg.error]", banned);
            Assert.Contains("[ui.chat.btn.ban]", banned);
            Assert.Contains("\"T_CHAT_BANNED\"", banned);

            var offline = Play.Dumps(Play.Run(
                Play.Server(("GAME_SERVER_REPLIES", """{"pushd": {"servers": ["ws://127.0.0.1:9/push"], "sign": "s", "appId": "a", "network": "n"}}""")),
                "frames 600", "tap ui.chat.icon", "frames 60", "dump"))[0];
            Assert.Contains("\"T_WND_CHAT_DISCONNECT\"", offline);
            Assert.DoesNotContain("\"T_BTN_CHAT_SEND\"", offline);
        }
    }
}
