using System.Text.Json.Nodes;

namespace Server;

/// <summary>
/// One player's state, kept in memory: items by type id in the shape `auth.userInfo.items` has,
/// plus the other userInfo parts. Items changed by a call are collected for a stateChanged push.
/// </summary>
public class User
{
    public int Id;
    public string Secret;
    public string Name;
    public readonly Dictionary<int, JsonObject> Items = new();
    public JsonObject Rest;
    private readonly HashSet<int> _changed = new();
    private readonly List<JsonObject> _objects = new();

    public User(int id, string secret)
    {
        Id = id;
        Secret = secret;
        Rest = Data.Read("newPlayer.json").AsObject();
        Name = (string)Rest["name"] ?? "Player" + id;
        foreach (var item in Data.Objs(Rest, "items"))
            Items[Data.Int(item, "typeId")] = (JsonObject)item.DeepClone();
        // GAME_SERVER_ITEMS, a JSON array of items, replaces the new player's items of the same type ids.
        var extra = Environment.GetEnvironmentVariable("GAME_SERVER_ITEMS");
        if (!string.IsNullOrEmpty(extra))
            foreach (var item in Data.Objs(new JsonObject { ["items"] = Data.Resolve(JsonNode.Parse(extra)) }, "items"))
                Items[Data.Int(item, "typeId")] = (JsonObject)item.DeepClone();
        Rest.Remove("items");
        Rest.Remove("name");
    }

    public JsonObject Item(int typeId)
    {
        if (!Items.TryGetValue(typeId, out var item))
            Items[typeId] = item = new JsonObject { ["typeId"] = typeId };
        return item;
    }

    public int Get(int typeId, string key = "amount") => Data.Int(Item(typeId), key);

    public void Set(int typeId, string key, JsonNode value)
    {
        Item(typeId)[key] = value;
        _changed.Add(typeId);
    }

    /// <summary>Adds to an amount; a refillable (food, tokens) restarts its refill clock.</summary>
    public void Add(int typeId, int delta)
    {
        var lib = Data.LibItem(typeId);
        var type = (string)lib?["type"];
        // Heroes, skills and collections count levels; others count an amount.
        var key = type == "hero" || type == "heroSkill" || type == "collection" ? "level" : "amount";
        Set(typeId, key, Get(typeId, key) + delta);
        if (type == "refillable") Set(typeId, "lastGenTimestamp", Data.Now);
    }

    /// <summary>Takes every {typeId, amount} of the cost, or nothing when one is short.</summary>
    public bool Pay(IEnumerable<JsonObject> cost)
    {
        var list = cost.ToList();
        if (list.Any(c => Get(Data.Int(c, "typeId")) < Data.Int(c, "amount"))) return false;
        foreach (var c in list) Add(Data.Int(c, "typeId"), -Data.Int(c, "amount"));
        return true;
    }

    /// <summary>Gives each reward ({typeId, amount} or {typeId, min, max}); returns what was given.</summary>
    public JsonArray Give(IEnumerable<JsonObject> rewards)
    {
        var given = new JsonArray();
        foreach (var r in rewards)
        {
            var typeId = Data.Int(r, "typeId");
            var amount = Data.Int(r, "amount", Data.Int(r, "min"));
            Add(typeId, amount);
            given.Add(new JsonObject { ["typeId"] = typeId, ["amount"] = amount });
        }
        return given;
    }

    public JsonObject UserInfo()
    {
        var info = (JsonObject)Rest.DeepClone();
        info["id"] = Id;
        info["name"] = Name;
        info["items"] = new JsonArray(Items.Values.Select(i => i.DeepClone()).ToArray());
        return info;
    }

    /// <summary>An object ({type, ...}) for the next stateChanged push.</summary>
    public void PushObject(JsonObject obj) => _objects.Add(obj);

    /// <summary>The items changed and objects pushed since the last call, as a stateChanged response, or null.</summary>
    public JsonObject TakeChanges()
    {
        if (_changed.Count == 0 && _objects.Count == 0) return null;
        var items = new JsonArray(_changed.Select(id => Items[id].DeepClone()).ToArray());
        _changed.Clear();
        // The client reads the name and the notification setting from every push (GameState.UpdateState).
        var changes = new JsonObject { ["id"] = Id, ["name"] = Name, ["notifications"] = Rest["notifications"]?.DeepClone(), ["items"] = items };
        if (_objects.Count > 0) changes["objects"] = new JsonArray(_objects.Select(o => (JsonNode)o).ToArray());
        _objects.Clear();
        return changes;
    }
}

public static class Users
{
    private static readonly Dictionary<int, User> All = new();
    private static int _nextId = 1000;

    public static User Register()
    {
        lock (All)
        {
            while (All.ContainsKey(_nextId)) _nextId++;
            var user = new User(_nextId, Guid.NewGuid().ToString("N"));
            All[user.Id] = user;
            return user;
        }
    }

    /// <summary>The user of this id, or null.</summary>
    public static User Get(int id)
    {
        lock (All) return All.GetValueOrDefault(id);
    }

    /// <summary>
    /// The user of the X-User-Id/X-Secret headers. An id this run doesn't know (the stand-in keeps
    /// no files) becomes a new player with that id and secret; a wrong secret gives null.
    /// </summary>
    public static User Find(string userId, string secret)
    {
        if (!int.TryParse(userId, out var id) || id == 0 || string.IsNullOrEmpty(secret)) return null;
        lock (All)
        {
            if (!All.TryGetValue(id, out var user))
                All[id] = user = new User(id, secret);
            return user.Secret == secret ? user : null;
        }
    }

    /// <summary>`wipe`: the player starts again from the new player's state, same id, new token.</summary>
    public static User Wipe(string userId)
    {
        lock (All)
        {
            var id = int.TryParse(userId, out var i) && i != 0 ? i : _nextId++;
            var user = new User(id, Guid.NewGuid().ToString("N"));
            All[id] = user;
            return user;
        }
    }
}
