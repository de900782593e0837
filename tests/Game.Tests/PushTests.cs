/*
 * Drives the game client through scripted command lists against a test server and checks the text
 * dumps of its screens for chat and push behaviour. It covers markers lit by pushed messages, the
 * world tab's messages, the lost-connection notice while the push side is stopped or the app is
 * paused, the channel filter, and a push address with nothing behind it. Play.Server builds a
 * server URL from optional name/value overrides, and Play.Run or a Play.Session sends the
 * commands. Play.Dumps cuts the output into one string per "dump" command, in order, so the
 * indexes below follow the dump order.
 */
using System.IO;
using Xunit;

namespace Game.Tests
{
    public class PushTests
    {
        [Fact]
        public void PushesLightTheMarkersAndFillTheChat()
        {
            // The three dumps are taken on the village, after opening the chat, and after
            // switching to its world tab.
            var output = Play.Run(Play.Server(), "frames 600", "dump", "tap ui.chat.icon", "frames 30", "dump",
                "tap T_TAB_CHAT_WORLD", "frames 30", "dump");
            // Splitting on a marker name gives one more piece than there are markers, so two
            // markers mean three pieces and a count of 2.
            var dumps = Play.Dumps(output);
            // The chat marker (the world message) and the mail marker.
            Assert.Equal(2, dumps[0].Split("[ui.chat.marker]").Length - 1);
            Assert.Contains("\"T_WND_TITLE_CHAT\"", dumps[1]);
            Assert.Contains("\"Bob\"", dumps[2]);
            Assert.Contains("\"hello\"", dumps[2]);
            // The disconnect notice must be absent, so the push channel is up while the world
            // message shows.
            Assert.DoesNotContain("T_WND_CHAT_DISCONNECT", dumps[2]);
        }

        [Fact]
        public void TheChatShowsTheLostConnectionUntilItIsBack()
        {
            // A server of its own (no item replaced), as this test takes the push side down.
            var url = Play.Server(("GAME_SERVER_ITEMS", "[]"));
            // A Session keeps one client running across several Do calls, so the server's push
            // side can be switched between them while the same client keeps its state.
            using (var player = new Play.Session(url))
            {
                player.Do("frames 600", "tap ui.chat.icon", "frames 30", "tap T_TAB_CHAT_WORLD", "frames 30");
                // /push/stop and /push/start switch the server's push side off and on, and the
                // frame counts after each give the client time to show the change.
                Play.Get(url, "/push/stop");
                var down = Play.Dumps(player.Do("frames 150", "dump"))[0];
                Assert.Contains("\"T_WND_CHAT_DISCONNECT\"", down);
                Assert.DoesNotContain("\"hello\"", down);
                Play.Get(url, "/push/start");
                var back = Play.Dumps(player.Do("frames 300", "dump"))[0];
                Assert.DoesNotContain("T_WND_CHAT_DISCONNECT", back);
                Assert.Contains("\"hello\"", back);

                // In the background the push channel is closed and stays closed; back in front it connects again.
                Assert.Contains("\"T_WND_CHAT_DISCONNECT\"", Play.Dumps(player.Do("pause on", "frames 5", "dump"))[0]);
                // 300 frames is the same wait that was enough for the reconnect above, so the
                // notice still showing here means no reconnect happens while paused.
                Assert.Contains("\"T_WND_CHAT_DISCONNECT\"", Play.Dumps(player.Do("frames 300", "dump"))[0]);
                Assert.DoesNotContain("T_WND_CHAT_DISCONNECT", Play.Dumps(player.Do("pause off", "frames 300", "dump"))[0]);
            }
        }

        [Fact]
        public void AChannelOtherThanGlobalGoesToTheLocalChatUnlessItIsRu()
        {
            var dir = Play.DataCopy();
            // pushes.json in the data copy sets the pushed messages: one on channel "en" and one
            // on "ru", and only the first may reach the chat.
            File.WriteAllText(Path.Combine(dir, "pushes.json"), "[" + Chat("en", "p1", "hi") + "," + Chat("ru", "p2", "privet") + "]");
            var output = Play.Dumps(Play.Run(Play.Server(("GAME_SERVER_DATA", dir)), "frames 600", "tap ui.chat.icon", "frames 30", "dump"))[0];
            Assert.Contains("\"hi\"", output);
            Assert.DoesNotContain("privet", output);
        }

        /// <summary>
        /// Builds one chat.msg push as JSON text from Bob (user 99, level 3); channel, id and text
        /// are spliced in without escaping, so they must hold no quote or backslash, and "$now" is
        /// passed as written.
        /// </summary>
        private static string Chat(string channel, string id, string text) =>
            "{\"m\":\"chat.msg\",\"d\":{\"channel\":\"" + channel + "\",\"type\":\"msg\",\"id\":\"" + id +
            "\",\"ts\":\"$now\",\"msg\":\"" + text + "\",\"user\":{\"id\":99,\"name\":\"Bob\",\"emblem\":\"-1\",\"level\":3}}}";

        [Fact]
        public void WithoutThePushServerTheChatOnlyOffersToClose()
        {
            // The pushd reply is overridden to list only a ws address on local port 9, where the
            // test expects no push server to answer.
            var output = Play.Run(Play.Server(("GAME_SERVER_REPLIES",
                    """{"pushd": {"servers": ["ws://127.0.0.1:9/push"], "sign": "s", "appId": "a", "network": "n"}}""")),
                "frames 600", "dump", "tap ui.chat.icon", "frames 30", "dump", "tap OK", "frames 30", "dump");
            var dumps = Play.Dumps(output);
            // Only the mail marker, which the mailbox reply lights: no chat marker.
            Assert.Equal(1, dumps[0].Split("[ui.chat.marker]").Length - 1);
            Assert.Contains("\"T_WND_CHAT_DISCONNECT\"", dumps[1]);
            // After tapping OK the chat title is gone, so OK closes the chat window.
            Assert.DoesNotContain("T_WND_TITLE_CHAT", dumps[2]);
        }
    }
}
