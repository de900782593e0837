using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using GoogleMobileAds.Api;
using state;
using state.video;
using utils.SimpleJSON;
using Xunit;

namespace Game.Tests
{
    [Collection("Frame loop")]
    public class VideoTests
    {
        // The ads stand-in shows no ad unless a test loads one here; WatchVideo's result reaches the
        // caller on the tick after the ad closes, and only a rewarded ad is reported to the server.
        [Fact]
        public void OnlyARewardedVideoIsReportedToTheServer()
        {
            var port = Play.FreePort();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + port);
            var calls = new List<JSONNode>();
            Task.Run(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = listener.GetContext(); } catch (Exception) { return; }
                    using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                    {
                        var call = JSON.Parse(reader.ReadToEnd())["calls"][0];
                        lock (calls) calls.Add(call);
                        var reply = "{\"success\":true,\"result\":[{\"id\":" + call["id"].AsInt +
                                    ",\"response\":{\"success\":true}}]}";
                        var bytes = Encoding.UTF8.GetBytes(reply);
                        ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        ctx.Response.Close();
                    }
                }
            });
            try
            {
                Video.Init();

                // No ad loaded: nothing happens, not even the callback.
                bool? none = null;
                GameState.RewardVideoState.WatchVideo("energy", ok => none = ok);
                RunFrames(() => false, 20);
                Assert.Null(none);

                // An ad closed without the reward: false, and no request.
                RewardBasedVideoAd.Instance.LoadForTests(false);
                bool? closed = null;
                GameState.RewardVideoState.WatchVideo("energy", ok => closed = ok);
                RunFrames(() => closed != null, 200);
                Assert.False(closed);
                lock (calls) Assert.Empty(calls);

                // A rewarded ad: the server's success reaches the caller.
                RewardBasedVideoAd.Instance.LoadForTests(true);
                bool? got = null;
                GameState.RewardVideoState.WatchVideo("energy", ok => got = ok);
                RunFrames(() => got != null, 2000);
                Assert.True(got);
                lock (calls)
                {
                    var call = Assert.Single(calls);
                    Assert.Equal("watchVideo", call["name"].Value);
                    Assert.Equal("energy", call["arguments"]["type"].Value);
                    Assert.True(call["arguments"]["extParam"] == null);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
                listener.Stop();
            }
        }

        // Promo 5 of the stand-in's library (50 gems, old price 100, 5000 gold and 500 team xp) is
        // active here; the daily bonus is already taken, so the idle village opens the promo.
        private const string Promo =
            """{"getPromoEvents": {"type": "promoEvents", "events": [{"typeId": 5, "expireTimestamp": "$now+86400", "status": 0}]}""";

        [Fact]
        public void TheIdleVillageOpensThePromoAndGemsBuyIt()
        {
            var dumps = Play.Run(Play.Server(("GAME_SERVER_REPLIES", Promo + "}")),
                    "frames 900", "dump", "tap T_BTN_HIRE_FOR", "frames 150", "dump")
                .Split("Main Camera\n");

            var promo = dumps[1];
            Assert.True(Shown(promo, "\"T_WND_TITLE_PROMO_5\""));
            Assert.True(Shown(promo, "\"100\"") && Shown(promo, "\"-50%\""));
            Assert.True(Shown(promo, "\"T_BTN_HIRE_FOR\""));

            var bought = dumps[2];
            Assert.True(Shown(bought, "\"T_WND_TITLE_CONGRATULATION\""));
            Assert.True(Shown(bought, "\"5000\"") && Shown(bought, "\"500\""));
            // The header's gems: 100 - 50.
            Assert.True(Shown(bought, "\"50\""));
            Assert.False(Shown(bought, "\"100\""));
        }

        // The map shows the active promo's icon on its event button, and the map is built once.
        [Fact]
        public void TheMapShowsTheActivePromoOnce()
        {
            var map = Play.Dumps(Play.Run(Play.Server(("GAME_SERVER_REPLIES", Promo + "}")),
                "frames 600", "tap map", "frames 60", "dump"))[0];
            Assert.True(Shown(map, "[promo.icon.5]"));
            Assert.Single(map.Split('\n'), l => l.Contains("[mission.stage.s201.normal]"));
        }

        // The header food "+" opens the food window; with an ad filled (the player's `ad`) it offers
        // free food, and watching it closes the window and raises the food (30 + 10); with no ad
        // loaded (the stand-in loads none) it offers only the gem lots.
        [Fact]
        public void AWatchedVideoGivesFreeFoodAndNoAdNoFreeFood()
        {
            var dumps = Play.Run(Play.Server(), "frames 5", "ad", "frames 600", "tap ui.btn.plus", "frames 60",
                "dump", "tap T_BTN_FREE", "frames 120", "dump").Split("Main Camera\n");
            Assert.True(Shown(dumps[1], "\"T_WND_FOOD_FREE\""));
            Assert.False(Shown(dumps[2], "\"T_WND_TITLE_FOOD\""));
            Assert.True(Shown(dumps[2], "\"40\""));

            var output = Play.Run(Play.Server(), "frames 600", "tap ui.btn.plus", "frames 30", "dump");
            Assert.True(Shown(output, "\"T_WND_TITLE_FOOD\""));
            Assert.True(Shown(output, "\"T_WND_FOOD_AMOUNT{30}\""));
            Assert.False(Shown(output, "\"T_WND_FOOD_FREE\""));
        }

        // Short of gems, the promo opens the no-gems window without asking the server; a ready video
        // box with no ad loaded shows the dark button, which tells there is no video.
        [Fact]
        public void NoGemsNoRequestAndAReadyVideoBoxWithoutAVideo()
        {
            var server = Play.Server(("GAME_SERVER_ITEMS", """[{"typeId": 2, "amount": 10}]"""),
                ("GAME_SERVER_REPLIES", Promo + ""","lootBoxGet": {"lootBoxList": [{"typeId": 700, "availableTimestamp": 0}]}}"""));
            var dumps = Play.Run(server, "frames 900", "tap T_BTN_HIRE_FOR", "frames 60", "dump",
                    "tap team", "frames 30", "tap T_TAB_LAWKA", "frames 30", "tap T_BTN_LOOTBOX_VIDEO", "frames 30", "dump")
                .Split("Main Camera\n");

            Assert.True(Shown(dumps[1], "\"T_WND_TITLE_NORUBIES\""));
            Assert.False(Shown(dumps[1], "\"T_WND_TITLE_CONGRATULATION\""));
            Assert.True(Shown(dumps[1], "\"10\""));

            Assert.True(Shown(dumps[2], "[ui.btn.dark]"));
            Assert.True(Shown(dumps[2], "\"T_WND_TITLE_NOVIDEO\""));
            Assert.True(Shown(dumps[2], "\"T_NOTIFY_VIDEO_UNAVAILABLE\""));
        }

        private static bool Shown(string dump, string part) =>
            dump.Split('\n').Any(l => l.Contains(part) && !l.Contains("(inactive)"));

        private static void RunFrames(Func<bool> done, int max)
        {
            for (var i = 0; i < max && !done(); i++)
            {
                UnityEngine.Host.Frame();
                ui.scene.Ticker.SceneTick();
                Thread.Sleep(5);
            }
        }
    }
}
