using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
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
            var port = FreePort();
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

        private static void RunFrames(Func<bool> done, int max)
        {
            for (var i = 0; i < max && !done(); i++)
            {
                UnityEngine.Host.Frame();
                ui.scene.Ticker.SceneTick();
                Thread.Sleep(5);
            }
        }

        private static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            var port = ((IPEndPoint) l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }
    }
}
