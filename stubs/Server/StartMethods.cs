/*
 * Registers the start-up RPC handlers: indexer and clientStat both answer per-resolution asset
 * index URLs on this local server, register and wipe answer a user's id and token, and pushd names
 * the local push websocket.
 */
using System.Text.Json.Nodes;

namespace Server;

/// <summary>The start: indexer, register/wipe, auth, pushd, and the player's own settings.</summary>
public static class StartMethods
{
    private static readonly string[] Resolutions = { "hd", "ihd", "xhd", "xxhd", "xxxhd", "hdr", "superxhd" };

    public static void Register(Dictionary<string, Func<Call, JsonNode>> m)
    {
        m["indexer"] = Indexer;
        m["clientStat"] = Indexer;
        m["register"] = c => Credentials(Users.Register());
        m["wipe"] = c => Credentials(Users.Wipe((string)c.Args["userId"]));
        m["auth"] = c => new JsonObject { ["userInfo"] = c.User.UserInfo() };
        m["pushd"] = c => new JsonObject
        {
            ["servers"] = new JsonArray("ws://127.0.0.1:" + Program.Port + "/push"),
            ["sign"] = "s", ["appId"] = "a", ["network"] = "n",
        };
        m["changeName"] = c =>
        {
            if (!c.User.Pay(Data.Objs(Data.Lib["settings"], "changeNameCost"))) return Rpc.Fail("T_ERROR_NOT_ENOUGH");
            c.User.Name = (string)c.Args["name"];
            return Rpc.Ok();
        };
        m["notifyChange"] = c =>
        {
            c.User.Rest["notifications"] = new JsonObject { ["global"] = c.Args["global"]?.DeepClone() };
            return Rpc.Ok();
        };
    }

    /// <summary>Every resolution's index lives on this server; the version makes a changed file
    /// change the index URL, so the client fetches the index again.</summary>
    private static JsonNode Indexer(Call c)
    {
        var byRes = new JsonObject();
        foreach (var res in Resolutions)
            byRes[res] = new JsonObject
            {
                ["index"] = Program.Base + "/assets/index/" + res + ".json?v=" + Assets.Version(),
                ["relative"] = Program.Base + "/assets",
            };
        return new JsonObject { ["indexerByResolution"] = byRes };
    }

    private static JsonNode Credentials(User user) =>
        new JsonObject { ["userId"] = user.Id.ToString(), ["token"] = user.Secret };
}
