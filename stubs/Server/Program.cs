// A plain stand-in for the game's server, for running the client on this machine.
// It answers on 127.0.0.1 only:
//   POST /rpc                  the RPC batch protocol of src/api/Phoenix.cs
//   GET  /time                 Unix seconds as a bare number (src/system/TimeSync.cs)
//   GET  /assets/index/<res>.json, /assets/<file>   the asset index and the files it lists
//   GET  /push                 the push websocket named by the `pushd` reply
//   GET  /push/stop, /push/start   take the push websocket down and up again
// Its data (library, new player's state, battle configs, fixed replies) are the JSON files
// in data/ beside it; GAME_SERVER_DATA may point at another data folder.
// Start: dotnet run --project stubs/Server -- 8090
// (port from the first argument, else env GAME_SERVER_PORT, else 8090;
// GAME_SERVER_FORCE_UPDATE=1 answers `indexer` with HTTP 426; GAME_SERVER_ITEMS, a JSON array of items,
// replaces the new player's items of those type ids; GAME_SERVER_ARENA_REWARD, a JSON array of items, is the
// arena reward that arenaGet offers; GAME_SERVER_REPLIES, a JSON object of method name to reply, answers
// those methods with that reply instead; GAME_SERVER_DAILY_BONUS / GAME_SERVER_DAILY_QUEST, a JSON object,
// replaces fields of the new player's daily bonus / daily quests.)

using System.Net;
using System.Text;

namespace Server;

public static class Program
{
    public static int Port;
    public static string Base => "http://127.0.0.1:" + Port;

    public static async Task Main(string[] args)
    {
        Port = args.Length > 0 ? int.Parse(args[0])
            : int.TryParse(Environment.GetEnvironmentVariable("GAME_SERVER_PORT"), out var p) ? p : 8090;
        var dataDir = Environment.GetEnvironmentVariable("GAME_SERVER_DATA");
        Data.Init(string.IsNullOrEmpty(dataDir) ? Path.Combine(AppContext.BaseDirectory, "data") : dataDir);

        var listener = new HttpListener();
        listener.Prefixes.Add(Base + "/");
        listener.Start();
        Console.WriteLine("Server stand-in listening on " + Base);

        while (true)
        {
            var ctx = await listener.GetContextAsync();
            _ = Task.Run(() => Handle(ctx));
        }
    }

    private static async Task Handle(HttpListenerContext ctx)
    {
        var path = ctx.Request.Url!.AbsolutePath;
        try
        {
            if (path == "/push" && ctx.Request.IsWebSocketRequest)
            {
                await Push.Serve(ctx);
                return;
            }

            if (path == "/push/stop" || path == "/push/start")
            {
                if (path == "/push/stop") Push.Stop(); else Push.Start();
                Write(ctx, 200, "ok", "text/plain");
                return;
            }

            if (path == "/rpc" && ctx.Request.HttpMethod == "POST")
            {
                string body;
                using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                    body = await reader.ReadToEndAsync();
                var (code, reply) = Rpc.HandleBatch(body, ctx.Request.Headers["X-User-Id"], ctx.Request.Headers["X-Secret"]);
                Write(ctx, code, reply, "application/json");
                return;
            }

            if (path == "/time")
            {
                var now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() / 1000.0;
                Write(ctx, 200, now.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture), "text/plain");
                return;
            }

            if (path.StartsWith("/assets/index/"))
            {
                var res = Path.GetFileNameWithoutExtension(path);
                Write(ctx, 200, Assets.Index(res), "application/json");
                return;
            }

            if (path.StartsWith("/assets/"))
            {
                var bytes = Assets.File(path.Substring("/assets/".Length));
                if (bytes != null)
                {
                    Write(ctx, 200, bytes, "application/octet-stream");
                    return;
                }
            }

            Write(ctx, 404, "not found", "text/plain");
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(path + ": " + e);
            try { Write(ctx, 500, e.Message, "text/plain"); } catch (Exception) { }
        }
    }

    private static void Write(HttpListenerContext ctx, int code, string text, string type)
    {
        Write(ctx, code, Encoding.UTF8.GetBytes(text), type);
    }

    private static void Write(HttpListenerContext ctx, int code, byte[] bytes, string type)
    {
        ctx.Response.StatusCode = code;
        ctx.Response.ContentType = type;
        ctx.Response.ContentLength64 = bytes.Length;
        ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
        ctx.Response.Close();
    }
}
