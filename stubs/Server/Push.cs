using System.Net;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json.Nodes;

namespace Server;

/// <summary>
/// The push websocket (src/system/ws/WebSocketWrapper.cs), subprotocol pushd-protocol, text frames
/// {m, d}: on ~ready it sends ~connect-ready; on ~auth with "userId:a:n:s" it sends ~auth and then
/// the pushes listed in data/pushes.json (a clan request only while it is in the player's mailbox);
/// To sends a method's push to the player's open sockets.
/// GET /push/stop closes the open sockets and refuses new ones (HTTP 503) until GET /push/start, so a
/// run can see the push side go down and come back.
/// </summary>
public static class Push
{
    private static volatile bool _down;
    // Each open socket and the id of the player it authed (0 before ~auth).
    private static readonly Dictionary<WebSocket, int> Open = new();

    public static void Stop()
    {
        _down = true;
        lock (Open)
            foreach (var ws in Open.Keys)
                _ = ws.CloseOutputAsync(WebSocketCloseStatus.EndpointUnavailable, "push stopped", CancellationToken.None);
        Console.WriteLine("push: stopped");
    }

    public static void Start()
    {
        _down = false;
        Console.WriteLine("push: started");
    }

    public static async Task Serve(HttpListenerContext ctx)
    {
        if (_down)
        {
            ctx.Response.StatusCode = 503;
            ctx.Response.Close();
            return;
        }
        var protocol = ctx.Request.Headers["Sec-WebSocket-Protocol"];
        var wsCtx = await ctx.AcceptWebSocketAsync(string.IsNullOrEmpty(protocol) ? null : protocol.Split(',')[0].Trim());
        var ws = wsCtx.WebSocket;
        lock (Open) Open[ws] = 0;
        var buffer = new byte[64 * 1024];
        Console.WriteLine("push: connected");
        try
        {
            while (ws.State == WebSocketState.Open)
            {
                var text = new StringBuilder();
                WebSocketReceiveResult r;
                do
                {
                    r = await ws.ReceiveAsync(buffer, CancellationToken.None);
                    if (r.MessageType == WebSocketMessageType.Close)
                    {
                        if (ws.State == WebSocketState.CloseReceived)
                            await ws.CloseAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
                        return;
                    }
                    text.Append(Encoding.UTF8.GetString(buffer, 0, r.Count));
                } while (!r.EndOfMessage);

                Console.WriteLine("push <- " + text);
                var msg = JsonNode.Parse(text.ToString());
                var m = (string)msg?["m"];
                if (m == "~ready")
                {
                    await Send(ws, new JsonObject { ["m"] = "~connect-ready" });
                }
                else if (m == "~auth")
                {
                    var parts = ((string)msg["d"] ?? "").Split(':');
                    if (parts.Length != 4 || parts[1] != "a" || parts[2] != "n" || parts[3] != "s")
                    {
                        await ws.CloseAsync(WebSocketCloseStatus.PolicyViolation, "bad auth", CancellationToken.None);
                        return;
                    }
                    var user = int.TryParse(parts[0], out var id) ? id : 0;
                    lock (Open) Open[ws] = user;
                    await Send(ws, new JsonObject { ["m"] = "~auth" });
                    if (Data.Exists("pushes.json"))
                        // A clan request is pushed only while it is still in the player's mailbox.
                        foreach (var push in Data.Read("pushes.json").AsArray())
                            if (!((string)push!["m"]!).StartsWith("ally.request") || ClanMethods.InMail(user, push["d"]!["data"]!))
                                await Send(ws, push);
                }
            }
        }
        catch (WebSocketException e)
        {
            Console.WriteLine("push: " + e.Message);
        }
        finally
        {
            lock (Open) Open.Remove(ws);
            // Ends the connection, which the client waits for after the close handshake.
            ws.Dispose();
            Console.WriteLine("push: closed");
        }
    }

    /// <summary>Sends a push {m, d} to the open sockets of the player.</summary>
    public static void To(int userId, JsonNode msg)
    {
        lock (Open)
            foreach (var ws in Open.Where(p => p.Value == userId).Select(p => p.Key))
                _ = Send(ws, msg);
    }

    private static Task Send(WebSocket ws, JsonNode msg)
    {
        var text = msg.ToJsonString();
        Console.WriteLine("push -> " + text);
        return ws.SendAsync(Encoding.UTF8.GetBytes(text), WebSocketMessageType.Text, true, CancellationToken.None);
    }
}
