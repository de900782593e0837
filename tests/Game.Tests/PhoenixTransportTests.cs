using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using api;
using system.storage;
using utils.SimpleJSON;
using Xunit;

namespace Game.Tests
{
    // Host.Frame, Time and the Ticker are statics: tests that drive the frame loop share this
    // collection so they never run at the same time.
    [Collection("Frame loop")]
    public class PhoenixTransportTests
    {
        [Fact]
        public void BatchReachesServerAndReplyReachesHandlerOnFrameLoop()
        {
            var port = Play.FreePort();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            // Cleared in the finally block, so later tests in the process do not point at the
            // stopped listener.
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + port);
            try
            {
                string path = null, method = null, contentType = null, userId = null, secret = null;
                JSONNode body = null;
                // Serves exactly one request: GetContext blocks until it arrives, and the
                // request's fields are copied out for the asserts.
                var served = Task.Run(() =>
                {
                    var ctx = listener.GetContext();
                    path = ctx.Request.Url.AbsolutePath;
                    method = ctx.Request.HttpMethod;
                    contentType = ctx.Request.ContentType;
                    userId = ctx.Request.Headers["X-User-Id"];
                    secret = ctx.Request.Headers["X-Secret"];
                    using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                    {
                        body = JSON.Parse(reader.ReadToEnd());
                    }
                    var call = body["calls"][0];
                    // For a call with id 7 and word "ahoy", the reply is
                    // {"success":true,"result":[{"id":7,"response":{"echo":"ahoy"}}]}, so the
                    // client can match the result to its call by id.
                    var reply = "{\"success\":true,\"result\":[{\"id\":" + call["id"].AsInt +
                                ",\"response\":{\"echo\":\"" + call["arguments"]["word"].Value + "\"}}]}";
                    var bytes = Encoding.UTF8.GetBytes(reply);
                    ctx.Response.ContentType = "application/json";
                    ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    ctx.Response.Close();
                });

                string echo = null;
                string error = null;
                var handlerThread = -1;
                // The parser takes echo out of the response, the success callback keeps the value
                // and its thread, and the error callback joins code and message.
                Phoenix.AddAuthQuery(new JSONObject {["word"] = "ahoy"}, "ping",
                    n => n["echo"].Value,
                    v =>
                    {
                        echo = v;
                        handlerThread = Environment.CurrentManagedThreadId;
                    },
                    e => error = e.Code + " " + e.Message);

                var sw = Stopwatch.StartNew();
                // Stops on either callback or after 20 seconds, so a lost reply fails the asserts
                // instead of hanging.
                while (echo == null && error == null && sw.Elapsed < TimeSpan.FromSeconds(20))
                {
                    UnityEngine.Host.Frame();
                    ui.scene.Ticker.SceneTick();
                    Thread.Sleep(5);
                }

                Assert.True(served.IsCompleted);
                Assert.Null(error);
                Assert.Equal("ahoy", echo);
                // The handler's thread must equal this one, not the listener task's, which shows
                // the reply is handed over inside the frame calls.
                Assert.Equal(Environment.CurrentManagedThreadId, handlerThread);
                Assert.Equal("POST", method);
                Assert.Equal("/rpc", path);
                Assert.StartsWith("application/json", contentType);
                Assert.Equal("ping", body["calls"][0]["name"].Value);
                Assert.Equal(LocalStorage.UserId, userId);
                // A missing X-Secret header reads as null and is compared as the empty string.
                Assert.Equal(LocalStorage.Secret, secret ?? string.Empty);
            }
            finally
            {
                Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
                listener.Stop();
            }
        }
    }
}
