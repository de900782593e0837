/*
 * Wraps each server call in a static method that builds a JSONObject payload, picks one of
 * Phoenix's AddQuery, AddAuthQuery or AddSyncQuery entry points, and passes a converter lambda
 * that turns the reply node into the type the success handler expects. Failures go to the caller's
 * Action<RpcError> callback. The nested structs and classes are those converters' targets, and
 * each constructor reads its fields by key from the reply. Some calls also read shared client
 * state: GameState.AdvertisingId, LocalStorage.Team, LocalStorage.Language, the OneSignal
 * subscription and Social.localUser. EndMission also writes Screen.sleepTimeout.
 */
using System;
using System.Collections.Generic;
using GooglePlayGames;
using library.root.billingItem;
using state;
using UnityEngine;
using UnityEngine.Purchasing;
using system.storage;
using utils;
using utils.lang;
using utils.SimpleJSON;

namespace api
{
    /// <summary>
    /// Has no instance state. Every member is static, so callers use R.X(...) and all request data
    /// comes from parameters or the shared client state listed above.
    /// </summary>
    public class R
    {
        /// <summary>
        /// Uses AddQuery with its boolean argument set to true, like Registration and Wipe, rather
        /// than AddAuthQuery. The request body is empty.
        /// </summary>
        public static void Indexer(Action<IndexerResponse> handler, Action<RpcError> errorHandler)
        {
            Phoenix.AddQuery(new JSONObject(), "indexer", true, node => new IndexerResponse(node), handler, errorHandler);
        }

        /// <summary>
        /// Goes through AddAuthQuery but parses the reply with IndexerResponse, so the clientStat
        /// reply must carry the same indexerByResolution structure as the indexer reply.
        /// </summary>
        public static void ClientStat(Action<IndexerResponse> handler, Action<RpcError> errorHandler)
        {
            Phoenix.AddAuthQuery(new JSONObject(), "clientStat", node => new IndexerResponse(node), handler, errorHandler);
        }

        /// <summary>
        /// Holds one index URL and one relative URL, picked from a per-resolution table in the
        /// reply for the device's current resolution.
        /// </summary>
        public struct IndexerResponse
        {
            public readonly string IndexerUrl;
            public readonly string RelativeUrl;

            public IndexerResponse(JSONNode response)
            {
                // The table key is the current resolution's ToString() lowercased, so the server's
                // keys must be lowercase for a lookup to hit. The key is logged so a missed lookup
                // can be traced.
                var key = ui.resolution.Ui.Resolution.CurrentResolution().ToString().ToLower();
                Debug.Log("resolutionKey: " + key);

                // Indexes two levels deep with the same key. If the reply has no entry for this
                // resolution, these reads do not throw in SimpleJSON; they yield the library's
                // placeholder node's Value.
                IndexerUrl = response["indexerByResolution"][key]["index"].Value;
                RelativeUrl = response["indexerByResolution"][key]["relative"].Value;
            }
        }

        /// <summary>
        /// Sends an empty authenticated request and exposes the reply as a PushdResponse.
        /// </summary>
        public static void Pushd(Action<PushdResponse> handler, Action<RpcError> errorHandler)
        {
            Phoenix.AddAuthQuery(new JSONObject(), "pushd", node => new PushdResponse(node), handler, errorHandler);
        }

        public struct PushdResponse
        {
            public readonly List<string> Servers;
            public readonly string       Sign;
            public readonly string       AppId;
            public readonly string       Network;

            public PushdResponse(JSONNode response)
            {
                // Servers is created before any lookup, so it is an empty list, never null, when
                // the reply has no "servers" key.
                Servers = new List<string>();
                // These assignments use SimpleJSON's implicit JSONNode-to-string conversion
                // instead of .Value. The other structs here mostly read .Value.
                Sign    = response["sign"];
                AppId   = response["appId"];
                Network = response["network"];

                // SimpleJSON returns a placeholder for a missing key that compares equal to null,
                // so this check skips the loop when "servers" is absent.
                var serversNode = response["servers"];
                if (serversNode != null)
                {
                    foreach (JSONNode serverNode in serversNode.AsArray)
                    {
                        Servers.Add(serverNode.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the registration payload in a fixed order: device and push parameters first, then
        /// the Google server auth code only if the platform user is already signed in, then the
        /// query.
        /// </summary>
        public static void Registration(Action<RegistrationResponse> handler, Action<RpcError> errorHandler)
        {
            var obj = new JSONObject();
            // Fills oneSignalId, pushToken, deviceId and lang, as far as AttachRequestParams gets
            // before any exception it catches.
            AttachRequestParams(obj);

            // When the local user is not authenticated, "googleToken" is left out of the payload
            // entirely, not sent empty.
            if (Social.localUser.authenticated)
            {
                var token = PlayGamesPlatform.Instance.GetServerAuthCode();
                obj["googleToken"] = token;
            }

            // The reply is reduced to userId and token by RegistrationResponse, which Wipe reuses.
            Phoenix.AddQuery(obj, "register", true, node => new RegistrationResponse(node), handler, errorHandler);
        }

        public struct RegistrationResponse
        {
            public readonly string UserId;
            public readonly string Token;

            public RegistrationResponse(JSONNode response)
            {
                UserId = response["userId"].Value;
                Token  = response["token"].Value;
            }
        }

        /// <summary>
        /// Sends only the given userId and parses the reply with RegistrationResponse, so the
        /// server must return a userId and token for this call as well.
        /// </summary>
        public static void Wipe(string userId, Action<RegistrationResponse> handler, Action<RpcError> errorHandler)
        {
            var obj = new JSONObject();
            obj.Add("userId", userId);
            Phoenix.AddQuery(obj, "wipe", true, node => new RegistrationResponse(node), handler, errorHandler);
        }

        /// <summary>
        /// Passes the raw reply node through unchanged; the caller reads any fields it needs.
        /// </summary>
        public static void ChangeName(string name, Action<JSONNode> handler, Action<RpcError> errorHandler)
        {
            var obj = new JSONObject();
            obj.Add("name", name);
            Phoenix.AddAuthQuery(obj, "changeName", node => node, handler, errorHandler);
        }

        /// <summary>
        /// Calls AddAuthQuery with handlers that do nothing, so the caller gets no result and any
        /// RpcError is silently dropped.
        /// </summary>
        public static void ChangeLang(string lang)
        {
            var obj = new JSONObject();
            obj.Add("lang", lang);
            Phoenix.AddAuthQuery(obj, "changeLanguage", node => node, _ => { }, _ => { });
        }

        /// <summary>
        /// Attaches the same device, push and language parameters as Registration, but never adds a
        /// Google token.
        /// </summary>
        public static void Auth(Action<JSONNode> handler, Action<RpcError> errorHandler)
        {
            var obj = new JSONObject();
            AttachRequestParams(obj);
            Phoenix.AddAuthQuery(obj, "auth", node => node, handler, errorHandler);
        }

        /// <summary>
        /// The chat name is sent as-is. The parser is told it is reading the clan chat only when
        /// the name equals "clan" exactly, compared case-sensitively.
        /// </summary>
        public static void ChatList(string chat, Action<ChatListResponse> handler, Action<RpcError> errorHandler)
        {
            var obj = new JSONObject();
            obj.Add("chat", chat);
            Phoenix.AddAuthQuery(obj, "chatList", node => new ChatListResponse(node, chat == "clan"), handler,
                                 errorHandler);
        }

        public struct ChatListResponse
        {
            public readonly List<state.chat.message.BaseMessage> Messages;

            /// <summary>
            /// Each element of "messages" goes through BaseMessage.Parse with the clan flag passed
            /// down from ChatList.
            /// </summary>
            public ChatListResponse(JSONNode response, bool clanChat)
            {
                Messages = new List<state.chat.message.BaseMessage>();

                var arr = response["messages"];
                if (arr != null)
                {
                    foreach (JSONNode messageNode in arr.AsArray)
                    {
                        // Parse may return null, and such messages are skipped, so Messages can
                        // hold fewer entries than the reply array.
                        var message = state.chat.message.BaseMessage.Parse(messageNode, clanChat);
                        if (message != null)
                        {
                            Messages.Add(message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends a message with the same argument shape for every chat, but routes by chat name to
        /// one of two server methods.
        /// </summary>
        public static void ChatMessage(string id,
                                       string body,
                                       string chat,
                                       Action<JSONNode> handler,
                                       Action<RpcError> errorHandler)
        {
            // "clan" goes to allianceChatMessage without a "local" field. Any other name goes to
            // chatMessage, with "local" true only for "local". For example, ChatMessage(id, "hi",
            // "local", ...) sends {"msg":"hi","id":id,"local":true}.
            if (chat != "clan")
            {
                var obj = new JSONObject();
                obj.Add("msg", body);
                obj.Add("id", id);
                obj.Add("local", chat == "local");

                Phoenix.AddAuthQuery(obj, "chatMessage", node => node, handler, errorHandler);
            }
            else
            {
                var obj = new JSONObject();
                obj.Add("msg", body);
                obj.Add("id", id);
                Phoenix.AddAuthQuery(obj, "allianceChatMessage", node => node, handler, errorHandler);
            }
        }


        /// <summary>
        /// Fetches the purchasable billing entries and converts every element of "billings" into a
        /// ServerBilling.
        /// </summary>
        public static void GetBillings(Action<GetBillingsResponse> handler, Action<RpcError> errorHandler)
        {
            Phoenix.AddAuthQuery(new JSONObject(), "getBillings", node => new GetBillingsResponse(node), handler,
                                 errorHandler);
        }

        public struct GetBillingsResponse
        {
            public readonly List<ServerBilling> ServerBillings;

            public GetBillingsResponse(JSONNode response)
            {
                ServerBillings = new List<ServerBilling>();
                var array = response["billings"].AsArray;
                foreach (JSONNode item in array)
                {
                    ServerBillings.Add(new ServerBilling(item));
                }
            }
        }

        /// <summary>
        /// A class rather than a struct, unlike the other reply types here, so copies share one
        /// instance.
        /// </summary>
        public class ServerBilling
        {
            public readonly int Id;

            public readonly string StoreId;

            public readonly int RewardAmount;

            public readonly int MultipliedAmount;

            public readonly string AssetKey;

            public readonly string Marker;

            public readonly int Bonus;

            public readonly double Price;

            public readonly bool Show;

            public readonly double Multiply;

            public ServerBilling(JSONNode node)
            {
                Id               = node["id"].AsInt;
                // StoreId, AssetKey and Marker use the implicit string conversion; numeric fields
                // go through AsInt, AsDouble and AsBool.
                StoreId          = node["storeId"];
                RewardAmount     = node["rewardAmount"].AsInt;
                MultipliedAmount = node["multipliedAmount"].AsInt;
                AssetKey         = node["assetKey"];
                Marker           = node["marker"];
                Multiply         = node["multiply"].AsDouble;
                Price            = node["price"].AsDouble;
                Bonus            = node["bonus"].AsInt;
                Show             = node["show"].AsBool;
            }

            /// <summary>
            /// Parsed again on every access, ignoring case, so "x" and "X" resolve to the same
            /// member. Enum.Parse throws ArgumentException when Marker names no member, and
            /// ArgumentNullException when it is null.
            /// </summary>
            public BillingItemMarker EnumMarker
            {
                get { return (BillingItemMarker)Enum.Parse(typeof(BillingItemMarker), Marker, true); }
            }

            /// <summary>
            /// True only for a multiplier strictly above 1. For example, 1.5 gives true, while 1.0
            /// or a missing "multiply" read as 0 gives false.
            /// </summary>
            public bool Multiplied
            {
                get { return Multiply > 1; }
            }
        }

        /// <summary>
        /// Like the other bool-returning upgrade calls, the converter keeps only the reply's
        /// "result" flag and discards the rest of the node.
        /// </summary>
        public static void UpgradeHeroLevel(int heroId, Action<bool> handler, Action<RpcError> errorHandler)
        {
            var obj = new JSONObject();
            obj.Add("heroId", heroId);
            Phoenix.AddAuthQuery(obj, "heroUpgrade", node => node["result"].AsBool, handler, errorHandler);
        }

        public static void UpgradeTier(int heroId, Action<bool> handler, Action<RpcError> errorHandler)
        {
            var obj = new JSONObject();
            obj.Add("heroId", heroId);
            Phoenix.AddAuthQuery(obj, "heroTierUpgrade", node => node["result"].AsBool, handler, errorHandler);
        }

        /// <summary>
        /// The quest id is sent under the key "typeId", not "questId".
        /// </summary>
        public static void QuestComplete(int questId, Action<bool> handler, Action<RpcError> errorHandler)
        {
            var obj = new JSONObject();
            obj.Add("typeId", questId);
            Phoenix.AddAuthQuery(obj, "questComplete", node => node["result"].AsBool, handler, errorHandler);
        }

        /// <summary>
        /// The raw reply node is passed to a handler typed Action&lt;object&gt;. That works because
        /// the converter's JSONNode result is accepted as object.
        /// </summary>
        public static void BuyHero(int heroId, Action<object> handler, Action<RpcError> errorHandler)
        {
            var obj = new JSONObject();
            obj.Add("heroId", heroId);
            Phoenix.AddAuthQuery(obj, "heroBuy", node => node, handler, errorHandler);
        }

        public static void AttachFacebookAccount(string accessToken, Action<object> handler, Action<RpcError> errorHandler)
        {
            var obj = new JSONObject();
            obj.Add("accessToken", accessToken);
            Phoenix.AddAuthQuery(obj, "attachFacebook", node => node, handler, errorHandler);
        }

        public static void HeroSkillUpgrade(int skillId, Action<bool> handler, Action<RpcError> errorHandler)
        {
            var obj = new JSONObject();
            obj.Add("skillId", skillId);
            Phoenix.AddAuthQuery(obj, "heroSkillUpgrade", node => node["result"].AsBool, handler, errorHandler);
        }

        /// <summary>
        /// The crest string is sent under "flag". Alliance search replies later parse "flag" with
        /// Int64.Parse, so crests are expected to be decimal number text.
        /// </summary>
        public static void CreateAlliance(string title,
                                          string description,
                                          bool open,
                                          int requirementLevel,
                                          string crest,
                                          Action<JSONNode> handler,
                                          Action<RpcError> errorHandler)
        {
            var obj = new JSONObject();
            obj.Add("title", title);
            obj.Add("description", description);
            obj.Add("open", open);
            obj.Add("requirementLevel", requirementLevel);
            obj.Add("flag", crest);
            Phoenix.AddAuthQuery(obj,
                                 "allianceCreate",
                                 node => node,
                                 handler,
                                 errorHandler);
        }

        public static void Mailbox(Action<JSONNode> handler, Action<RpcError> errorHandler)
        {
            Phoenix.AddAuthQuery(new JSONObject(),
                                 "mailbox",
                                 node => node,
                                 handler,
                                 errorHandler);
        }

        /// <summary>
        /// -1 means no alliance id is sent: the payload is then an empty object. Any other value,
        /// including 0, is sent as "allianceId".
        /// </summary>
        public static void AllianceInfo(int allianceId, Action<JSONNode> handler, Action<RpcError> errorHandler)
        {
            var obj = new JSONObject();
            if (allianceId != -1)
            {
                obj.Add("allianceId", allianceId);
            }

            Phoenix.AddAuthQuery(obj, "allianceInfo", node => node, handler, errorHandler);
        }

        public struct AllianceSearchResponse
        {
            public readonly List<AllianceSearchRowResponse> SearchRows;

            /// <summary>
            /// Builds one row per element of "list", in reply order.
            /// </summary>
            public AllianceSearchResponse(JSONNode config)
            {
                SearchRows = new List<AllianceSearchRowResponse>();
                foreach (JSONNode searchRow in config["list"].AsArray)
                {
                    SearchRows.Add(new AllianceSearchRowResponse(searchRow));
                }
            }
        }

        public struct AllianceSearchRowResponse
        {
            public readonly int    Id;
            public readonly int    Level;
            public readonly string Title;
            public readonly long   Crest;
            public readonly bool   Open;

            public readonly int MembersCount;
            public readonly int MinLevel;

            public AllianceSearchRowResponse(JSONNode config)
            {
                Id = config["id"].AsInt;
                Level = config["level"].AsInt;
                Title = config["title"].Value;
                // Parsed from the string form of "flag". Text that is not a 64-bit integer throws
                // FormatException, and the whole AllianceSearchResponse construction fails with
                // it.
                Crest = Int64.Parse(config["flag"].Value);
                Open = config["open"].AsBool;

                MembersCount = config["membersCount"].AsInt;
                MinLevel = config["requirementLevel"].AsInt;
            }
        }

        public static void AllianceSearch(string title, Action<AllianceSearchResponse> handler, Action<RpcError> errorHandler)
        {
            var obj = new JSONObject();
            obj.Add("title", title);
            Phoenix.AddAuthQuery(obj, "allianceSearch", node => new AllianceSearchResponse(node), handler, errorHandler);
        }

        /// <summary>
        /// Targets the same server method as ChatMessage's clan branch, but with the arguments in
        /// id-then-msg order and the reply parsed as AllianceInfoResponse instead of a raw node.
        /// </summary>
        public static void AllianceChatMessage(string id, string msg, Action<AllianceInfoResponse> handler, Action<RpcError> errorHandler)
        {
            var obj = new JSONObject();
            obj.Add("id", id);
            obj.Add("msg", msg);
            Phoenix.AddAuthQuery(obj, "allianceChatMessage", node => new AllianceInfoResponse(node), handler, errorHandler);
        }

        public struct AllianceInfoResponse
        {
            public readonly int    id;
            public readonly int    ownerId;
            public readonly string flag;
            public readonly string title;
            public readonly string description;
            public readonly bool   open;
            public readonly int    membersCount;
            public readonly int    level;
            public readonly int    requirementLevel;

            public readonly List<MemberShortInfo> Members;

            /// <summary>
            /// Reads all fields from the nested "info" object, not from the reply root.
            /// </summary>
            public AllianceInfoResponse(JSONNode response)
            {
                var info = response["info"];
                id               = info["id"].AsInt;
                ownerId          = info["ownerId"].AsInt;
                // ToString() on a SimpleJSON string node returns its JSON form with surrounding
                // quotes, so string fields are read through .Value instead.
                flag             = info["flag"].Value;
                title            = info["title"].Value;
                description      = info["description"].Value;
                open             = info["open"].AsBool;
                membersCount     = info["membersCount"].AsInt;
                level            = info["level"].AsInt;
                requirementLevel = info["requirementLevel"].AsInt;

                Members = new List<MemberShortInfo>();
                // Members keeps reply order and is always a new list, even when "members" holds no
                // elements.
                foreach (JSONNode member in info["members"].AsArray)
                {
                    Members.Add(new MemberShortInfo(member));
                }
            }
        }

        public struct MemberShortInfo
        {
            public readonly int    id;
            public readonly int    level;
            public readonly string title;

            public MemberShortInfo(JSONNode info)
            {
                id    = info["id"].AsInt;
                level = info["level"].AsInt;
                title = info["title"].Value;
            }
        }

        /// <summary>
        /// Sends the target user id to "allianceRequest2u". AllianceRequest2Alliance below sends an
        /// alliance id to "allianceRequest2a"; the suffix is the only difference in method name.
        /// </summary>
        public static void AllianceRequest2User(int userId, Action<JSONNode> handler, Action<RpcError> errorHandler)
        {
            var obj = new JSONObject();
            obj.Add("userId", userId);
            Phoenix.AddAuthQuery(obj, "allianceRequest2u", node => node, handler, errorHandler);
        }

        public static void AllianceRequest2Alliance(int allianceId, Action<JSONNode> handler, Action<RpcError> errorHandler)
        {
            var obj = new JSONObject();
            obj.Add("allianceId", allianceId);
            Phoenix.AddAuthQuery(obj, "allianceRequest2a", node => node, handler, errorHandler);
        }

        public static void AllianceDismissMember(int userId, Action<JSONNode> handler, Action<RpcError> errorHandler)
        {
            var obj = new JSONObject();
            obj.Add("userId", userId);
            Phoenix.AddAuthQuery(obj, "allianceDismissMember", node => node, handler, errorHandler);
        }

        /// <summary>
        /// Accepts one editable field per call and boxes its value as object. The cast in each case
        /// must match the boxed type exactly, because C# unboxing does not convert: a boxed int
        /// passed for "flag" throws InvalidCastException at the (long) cast.
        /// </summary>
        public static void AllianceEdit(string param, object value, Action<JSONNode> handler, Action<RpcError> errorHandler)
        {
            JSONObject obj;
            switch (param)
            {
                case "title":
                case "description":
                    obj = new JSONObject();
                    obj.Add(param, (string)value);
                    break;
                case "flag":
                    obj = new JSONObject();
                    // The flag goes out as decimal text, matching how AllianceSearchRowResponse
                    // parses it back with Int64.Parse. For example, 42L is sent as "42".
                    obj.Add(param, ((long)value).ToString());
                    break;
                case "requirementLevel":
                    obj = new JSONObject();
                    obj.Add(param, (int)value);
                    break;
                case "open":
                    obj = new JSONObject();
                    obj.Add(param, (bool)value);
                    break;
                default:
                    // An unknown param throws before anything is queued, so no request is sent and
                    // errorHandler is not called.
                    throw new InvalidOperationException("Unknown param " + param);
            }

            Phoenix.AddAuthQuery(obj, "allianceEdit", node => node, handler, errorHandler);
        }

        public static void AllianceLeave(Action<JSONNode> handler, Action<RpcError> errorHandler)
        {
            Phoenix.AddAuthQuery(new JSONObject(), "allianceLeave", node => node, handler, errorHandler);
        }

        public static void AllianceRemove(Action<JSONNode> handler, Action<RpcError> errorHandler)
        {
            Phoenix.AddAuthQuery(new JSONObject(), "allianceRemove", node => node, handler, errorHandler);
        }

        public static void AllianceDailyHelp(Action<JSONNode> handler, Action<RpcError> errorHandler)
        {
            Phoenix.AddAuthQuery(new JSONObject(), "allianceDailyHelp", node => node, handler, errorHandler);
        }

        /// <summary>
        /// Like the hero upgrades, the reply is reduced to its "result" boolean.
        /// </summary>
        public static void CollectionUpgrade(int typeId, Action<bool> handler, Action<RpcError> errorHandler)
        {
            var obj = new JSONObject();
            obj.Add("typeId", typeId);
            Phoenix.AddAuthQuery(obj, "collectionUpgrade", node => node["result"].AsBool, handler, errorHandler);
        }

        /// <summary>
        /// Sends the type id to "shopBuy" and hands the raw node to an object-typed handler.
        /// </summary>
        public static void BuyInLawka(int typeId, Action<object> handler, Action<RpcError> errorHandler)
        {
            var obj = new JSONObject();
            obj.Add("typeId", typeId);
            Phoenix.AddAuthQuery(obj, "shopBuy", node => node, handler, errorHandler);
        }

        /// <summary>
        /// BuyFood, BuyArenaTokens and BuyGold share one shape: a single "amount" integer, a
        /// distinct method name, and the raw reply.
        /// </summary>
        public static void BuyFood(int amount, Action<object> handler, Action<RpcError> errorHandler)
        {
            var obj = new JSONObject();
            obj.Add("amount", amount);
            Phoenix.AddAuthQuery(obj, "foodBuy", node => node, handler, errorHandler);
        }

        public static void BuyArenaTokens(int amount, Action<object> handler, Action<RpcError> errorHandler)
        {
            var obj = new JSONObject();
            obj.Add("amount", amount);
            Phoenix.AddAuthQuery(obj, "arenaTokenBuy", node => node, handler, errorHandler);
        }

        public static void BuyGold(int amount, Action<object> handler, Action<RpcError> errorHandler)
        {
            var obj = new JSONObject();
            obj.Add("amount", amount);
            Phoenix.AddAuthQuery(obj, "goldBuy", node => node, handler, errorHandler);
        }

        /// <summary>
        /// "type" is always sent. "extParam" is added only when the caller passes a non-null
        /// string, so null and omission mean the same to the server.
        /// </summary>
        public static void WatchVideo(string watchType,
                                      string extParam,
                                      Action<JSONNode> handler,
                                      Action<RpcError> errorHandler)
        {
            var obj = new JSONObject();
            obj.Add("type", watchType);

            // Uses the indexer setter, which also places the key in the object.
            if (extParam != null)
            {
                obj["extParam"] = extParam;
            }

            Phoenix.AddAuthQuery(obj, "watchVideo", node => node, handler, errorHandler);
        }

        public struct RewardVideoResponse
        {
            public readonly int AvailableFarmCount;
            public readonly int Lootbox;
            public readonly int Energy;
            public readonly int MissionBonus;
            public readonly int AccelerateStage;
            public readonly int Coregame;

            /// <summary>
            /// Reads one top-level counter plus five per-type counters from the nested
            /// "availableByType" object.
            /// </summary>
            public RewardVideoResponse(JSONNode response)
            {
                AvailableFarmCount = response["availableFarmCount"].AsInt;
                Lootbox            = response["availableByType"]["lootbox"].AsInt;
                Energy             = response["availableByType"]["energy"].AsInt;
                MissionBonus       = response["availableByType"]["missionBonus"].AsInt;
                AccelerateStage    = response["availableByType"]["accelerateStage"].AsInt;
                Coregame           = response["availableByType"]["coregame"].AsInt;
            }
        }

        public static void RewardVideoState(Action<RewardVideoResponse> handler, Action<RpcError> errorHandler)
        {
            Phoenix.AddAuthQuery(new JSONObject(), "rewardVideo", node => new RewardVideoResponse(node), handler,
                                 errorHandler);
        }

        public struct LootBoxGetResponse
        {
            public readonly JSONNode config;

            /// <summary>
            /// Keeps the "lootBoxList" subtree as a raw node; interpreting it is left to the
            /// caller.
            /// </summary>
            public LootBoxGetResponse(JSONNode response)
            {
                config = response["lootBoxList"];
            }
        }

        public static void LootBoxGet(Action<LootBoxGetResponse> handler, Action<RpcError> errorHandler)
        {
            Phoenix.AddAuthQuery(new JSONObject(), "lootBoxGet", node => new LootBoxGetResponse(node), handler,
                                 errorHandler);
        }

        public struct LootBoxFarmResponse
        {
            public readonly List<RewardItem> Rewards;

            /// <summary>
            /// Rewards is an empty list when "rewards" is missing, thanks to the null-comparing
            /// placeholder check.
            /// </summary>
            public LootBoxFarmResponse(JSONNode node)
            {
                Rewards = new List<RewardItem>();
                var rewardsNode = node["rewards"];
                if (rewardsNode != null)
                {
                    foreach (JSONNode rewardNode in rewardsNode.AsArray)
                    {
                        Rewards.Add(new RewardItem(rewardNode));
                    }
                }
            }
        }

        public static void LootBoxFarm(int typeId, Action<LootBoxFarmResponse> handler, Action<RpcError> errorHandler)
        {
            // Reads the clock once, when the request is built, not when it is sent. A queued
            // request therefore carries the time it was built.
            var time = UnixTime.Microtime();
            var obj  = new JSONObject();
            obj.Add("typeId", typeId);
            obj.Add("clientTimestamp", time);
            Phoenix.AddAuthQuery(obj, "lootBoxFarm", node => new LootBoxFarmResponse(node), handler, errorHandler);
        }

        public struct ArenaGetResponse
        {
            public readonly JSONNode Arena;
            public readonly int      TourneyExpireTime;
            public readonly int      Place;

            /// <summary>
            /// Arena stays a raw node. The two numbers are read with AsInt, so a value past the int
            /// range cannot be held in these fields.
            /// </summary>
            public ArenaGetResponse(JSONNode response)
            {
                Arena = response["userArena"];
                TourneyExpireTime = response["tourneyTimestampEnd"].AsInt;
                Place = response["place"].AsInt;
            }
        }

        public static void ArenaGet(Action<ArenaGetResponse> handler, Action<RpcError> errorHandler)
        {
            Phoenix.AddAuthQuery(new JSONObject(), "arenaGet", node => new ArenaGetResponse(node), handler, errorHandler);
        }

        public static void ArenaBuy(int lotId, Action<JSONNode> handler, Action<RpcError> errorHandler)
        {
            var obj = new JSONObject();
            obj.Add("lotId", lotId);
            Phoenix.AddAuthQuery(obj, "arenaBuy", node => node, handler, errorHandler);
        }

        public static void ArenaShopRefresh(Action<JSONNode> handler, Action<RpcError> errorHandler)
        {
            Phoenix.AddAuthQuery(new JSONObject(), "arenaShopRefresh", node => node, handler, errorHandler);
        }

        /// <summary>
        /// Sends an empty request to "testArena" and returns the raw reply.
        /// </summary>
        public static void TestAttack(Action<JSONNode> handler, Action<RpcError> errorHandler)
        {
            Phoenix.AddAuthQuery(new JSONObject(), "testArena", node => node, handler, errorHandler);
        }

        public struct ArenaGetLogResponse
        {
            public readonly List<ArenaLogRow> Logs;

            /// <summary>
            /// One ArenaLogRow per element of "log", in reply order.
            /// </summary>
            public ArenaGetLogResponse(JSONNode node)
            {
                Logs = new List<ArenaLogRow>();

                foreach (JSONNode row in node["log"].AsArray)
                {
                    Logs.Add(new ArenaLogRow(row));
                }
            }
        }

        public struct ArenaLogRow
        {
            public readonly int    Id;
            public readonly bool   Victory;
            public readonly int    PlaceDiff;
            public readonly int    Timestamp;
            public readonly int    Level;
            public readonly string Name;
            public readonly int    Might;
            public readonly int    Place;
            public readonly int    Version;
            public readonly bool   CanRevenge;

            /// <summary>
            /// Id identifies the log entry; ArenaWatchLog is called with a logId, and ArenaRevenge
            /// sends its logId as "revengeId".
            /// </summary>
            public ArenaLogRow(JSONNode node)
            {
                Id        = node["id"].AsInt;
                Victory   = node["victory"].AsBool;
                PlaceDiff = node["placeDiff"].AsInt;
                Timestamp = node["timestamp"].AsInt;
                Level     = node["level"].AsInt;
                Name      = node["name"].Value;
                Might     = node["might"].AsInt;
                Place     = node["place"].AsInt;
                Version   = node["version"].AsInt;
                CanRevenge = node["canRevenge"].AsBool;
            }
        }

        public static void ArenaGetLog(Action<ArenaGetLogResponse> handler, Action<RpcError> errorHandler)
        {
            Phoenix.AddAuthQuery(new JSONObject(), "arenaGetLog", node => new ArenaGetLogResponse(node), handler,
                                 errorHandler);
        }

        public struct ArenaTopResponse
        {
            public readonly List<ArenaTopRow> Top;

            public readonly int UpdateTimestamp;

            /// <summary>
            /// The timestamp is read before the rows, but neither depends on the other.
            /// </summary>
            public ArenaTopResponse(JSONNode response)
            {
                UpdateTimestamp = response["updateTimestamp"].AsInt;
                Top             = new List<ArenaTopRow>();

                foreach (JSONNode row in response["top"].AsArray)
                {
                    Top.Add(new ArenaTopRow(row));
                }
            }
        }

        public struct ArenaTopRow
        {
            public readonly int       Id;
            public readonly int       Place;
            public readonly int       Might;
            public readonly string    Name;
            public readonly int       Level;
            public readonly List<int> Heroes;

            public ArenaTopRow(JSONNode node)
            {
                // Id is filled from "userId", not "id". ArenaLogRow reads "id" instead.
                Id     = node["userId"].AsInt;
                Place  = node["place"].AsInt;
                Might  = node["might"].AsInt;
                Level  = node["level"].AsInt;
                Name   = node["name"];
                Heroes = new List<int>();

                // Hero ids are converted one by one with AsInt and kept in reply order.
                foreach (JSONNode heroId in node["heroes"].AsArray)
                {
                    Heroes.Add(heroId.AsInt);
                }
            }
        }

        public static void ArenaTop(Action<ArenaTopResponse> handler, Action<RpcError> errorHandler)
        {
            Phoenix.AddAuthQuery(new JSONObject(), "arenaTop", node => new ArenaTopResponse(node), handler,
                                 errorHandler);
        }

        public struct ArenaGetTargetsResponse
        {
            public readonly List<ArenaAttackTarget> Targets;

            public ArenaGetTargetsResponse(JSONNode response)
            {
                Targets = new List<ArenaAttackTarget>();

                foreach (JSONNode row in response["targets"].AsArray)
                {
                    Targets.Add(new ArenaAttackTarget(row));
                }
            }
        }

        public struct ArenaAttackTarget
        {
            public readonly int       Might;
            public readonly int       Level;
            public readonly string    Name;
            public readonly int       Place;
            public readonly List<int> Heroes;
            public readonly int       UserId;

            /// <summary>
            /// Holds one opponent's summary; UserId is what ArenaAttack sends as "userId".
            /// </summary>
            public ArenaAttackTarget(JSONNode response)
            {
                Might  = response["might"].AsInt;
                Level  = response["level"].AsInt;
                Place  = response["place"].AsInt;
                Name   = response["name"].Value;
                UserId = response["userId"].AsInt;
                Heroes = new List<int>();

                foreach (JSONNode heroId in response["heroes"].AsArray)
                {
                    Heroes.Add(heroId.AsInt);
                }
            }
        }

        public static void ArenaGetTargets(Action<ArenaGetTargetsResponse> handler, Action<RpcError> errorHandler)
        {
            Phoenix.AddAuthQuery(new JSONObject(), "arenaGetTargets", node => new ArenaGetTargetsResponse(node), handler,
                                 errorHandler);
        }

        public struct ArenaAttackResponse
        {
            public readonly List<RewardItem> Award;
            public readonly int              Winner;
            public readonly JSONNode         PvpData;
            public readonly int              NewPlace;
            public readonly int              PlaceDiff;

            /// <summary>
            /// Award stays an empty list when "award" is missing.
            /// </summary>
            public ArenaAttackResponse(JSONNode response)
            {
                Award     = new List<RewardItem>();
                PvpData   = response["pvpData"];
                // Winner is read with an explicit cast instead of AsInt, like every other integer
                // here.
                Winner    = (int)response["winner"];
                NewPlace  = response["newPlace"].AsInt;
                PlaceDiff = response["placeDiff"].AsInt;

                var awardNode = response["award"];
                if (awardNode != null)
                {
                    foreach (JSONNode rewardNode in awardNode.AsArray)
                    {
                        Award.Add(new RewardItem(rewardNode));
                    }
                }
            }
        }

        /// <summary>
        /// Copies the hero ids into a JSON array in list order. A null heroes list throws
        /// NullReferenceException at ForEach before anything is queued.
        /// </summary>
        public static void ArenaAttack(List<int> heroes,
                                       int userId,
                                       Action<ArenaAttackResponse> handler,
                                       Action<RpcError> errorHandler)
        {
            var _heroes = new JSONArray();
            heroes.ForEach(heroId => { _heroes.Add(heroId); });

            var obj = new JSONObject();
            obj.Add("userId", userId);
            obj.Add("heroes", _heroes);
            // Both ArenaAttack and ArenaRevenge send the same literal 8 as "version", so a change
            // to it must be made in both.
            obj.Add("version", 8);

            Phoenix.AddAuthQuery(obj, "arenaAttack", node => new ArenaAttackResponse(node), handler, errorHandler);
        }

        /// <summary>
        /// Same payload shape as ArenaAttack, except that the opponent is named by a log entry id
        /// under "revengeId" instead of "userId".
        /// </summary>
        public static void ArenaRevenge(List<int> heroes,
                                        int logId,
                                        Action<ArenaAttackResponse> handler,
                                        Action<RpcError> errorHandler)
        {
            var _heroes = new JSONArray();
            heroes.ForEach(heroId => { _heroes.Add(heroId); });

            var obj = new JSONObject();
            // The parameter named logId is sent under the key "revengeId".
            obj.Add("revengeId", logId);
            obj.Add("heroes", _heroes);
            obj.Add("version", 8);

            Phoenix.AddAuthQuery(obj, "arenaRevenge", node => new ArenaAttackResponse(node), handler, errorHandler);
        }

        public static void ArenaWatchLog(int logId, Action<JSONNode> handler, Action<RpcError> errorHandler)
        {
            var obj = new JSONObject();
            obj.Add("logId", logId);
            Phoenix.AddAuthQuery(obj, "arenaWatchLog", node => node, handler, errorHandler);
        }

        /// <summary>
        /// Sends the defender hero ids in list order and reduces the reply to its "result" flag.
        /// </summary>
        public static void ArenaSetDefenders(List<int> heroes, Action<bool> handler, Action<RpcError> errorHandler)
        {
            var _heroes = new JSONArray();
            heroes.ForEach(heroId => { _heroes.Add(heroId); });

            var obj = new JSONObject();
            obj.Add("heroes", _heroes);
            Phoenix.AddAuthQuery(obj, "arenaSetDefenders", node => node["result"].AsBool, handler, errorHandler);
        }

        public struct DailyBonusResponse
        {
            public readonly int PeriodId;
            public readonly int FarmCount;
            public readonly bool TodayFarmed;
            public readonly int NextDayTimestamp;
            public readonly int NextPeriodTimestamp;

            /// <summary>
            /// All five fields come straight from top-level keys of the node passed in.
            /// DailyBonusFarmResponse builds one from its nested "dailyBonus" object.
            /// </summary>
            public DailyBonusResponse(JSONNode response)
            {
                PeriodId = response["periodId"].AsInt;
                FarmCount = response["farmCount"].AsInt;
                TodayFarmed = response["todayFarmed"].AsBool;
                NextDayTimestamp = response["nextDayTimestamp"].AsInt;
                NextPeriodTimestamp = response["nextPeriodTimestamp"].AsInt;
            }
        }

        public static void DailyBonus(Action<DailyBonusResponse> handler, Action<RpcError> errorHandler)
        {
            Phoenix.AddAuthQuery(new JSONObject(), "dailyBonus", node => new DailyBonusResponse(node), handler,
                                 errorHandler);
        }

        public struct GetPromoEventsResponse
        {
            public readonly string Type;

            public readonly List<SpecialPromoEvent> Events;

            /// <summary>
            /// Type uses the implicit string conversion; each element of "events" becomes a
            /// SpecialPromoEvent, in reply order.
            /// </summary>
            public GetPromoEventsResponse(JSONNode response)
            {
                Type = response["type"];

                Events = new List<SpecialPromoEvent>();
                foreach (JSONNode item in response["events"].AsArray)
                {
                    Events.Add(new SpecialPromoEvent(item));
                }
            }

            public struct SpecialPromoEvent
            {
                public readonly int ExpireTimestamp;

                public readonly int TypeId;

                public readonly int Status;

                public SpecialPromoEvent(JSONNode node)
                {
                    ExpireTimestamp = node["expireTimestamp"].AsInt;
                    TypeId = node["typeId"].AsInt;
                    Status = node["status"].AsInt;
                }
            }
        }

        public static void PromoEventGet(Action<GetPromoEventsResponse> handler, Action<RpcError> errorHandler)
        {
            Phoenix.AddAuthQuery(new JSONObject(), "getPromoEvents", node => new GetPromoEventsResponse(node), handler,
                                 errorHandler);
        }

        public struct PromoEventByResponse
        {
            public readonly bool Success;

            public readonly List<RewardItem> Rewards;

            /// <summary>
            /// Success and Rewards are read on their own, so a false Success can still come with
            /// rewards if the reply includes them.
            /// </summary>
            public PromoEventByResponse(JSONNode response)
            {
                Success = response["success"].AsBool;

                Rewards = new List<RewardItem>();
                var rewardsNode = response["rewards"];
                if (rewardsNode != null)
                {
                    foreach (JSONNode rewardNode in rewardsNode.AsArray)
                    {
                        Rewards.Add(new RewardItem(rewardNode));
                    }
                }
            }
        }

        public static void PromoEventBuy(int promoTypeId, Action<PromoEventByResponse> handler,
                                         Action<RpcError> errorHandler)
        {
            var obj = new JSONObject();
            obj.Add("typeId", promoTypeId);

            Phoenix.AddAuthQuery(obj, "buyPromoEvent", node => new PromoEventByResponse(node), handler, errorHandler);
        }

        public struct HeroItemUpgradeResponse
        {
            public readonly List<HeroItemSerialized> Items;

            public readonly int Broken;

            /// <summary>
            /// Collects crafted items from "crafted" and a separate "broken" count from the same
            /// reply.
            /// </summary>
            public HeroItemUpgradeResponse(JSONNode node)
            {
                Items = new List<HeroItemSerialized>();

                var itemsNode = node["crafted"].AsArray;
                // The cast makes the comparison use JSONNode's == operator, matching the null
                // checks on plain JSONNode values elsewhere in this file.
                if ((JSONNode)itemsNode != null)
                {
                    foreach (JSONNode rewardNode in itemsNode)
                    {
                        Items.Add(new HeroItemSerialized(rewardNode));
                    }
                }

                // Read after the loop and independent of it; it reads as 0 in the same way as the
                // other missing AsInt values.
                Broken = node["broken"].AsInt;
            }
        }

        public struct HeroItemSerialized
        {
            public readonly int TypeId;

            public readonly int Amount;

            public HeroItemSerialized(JSONNode node)
            {
                TypeId = node["typeId"].AsInt;
                Amount = node["amount"].AsInt;
            }
        }

        /// <summary>
        /// Each Triplet maps to one request object: First is "id", Second is "amount", Third is
        /// "heroId". For example, (12, 3, 5) becomes {"id":12,"amount":3,"heroId":5}.
        /// </summary>
        public static void HeroItemUpgrade(List<Triplet<int, int, int>> items,
                                           string type,
                                           Action<HeroItemUpgradeResponse> handler, Action<RpcError> errorHandler)
        {
            var _items = new JSONArray();
            items.ForEach(t =>
            {
                var obj = new JSONObject();
                obj.Add("id", t.First);
                obj.Add("amount", t.Second);
                obj.Add("heroId", t.Third);

                _items.Add(obj);
            });

            var json = new JSONObject();
            json.Add("items", _items);
            json.Add("type", type);

            Phoenix.AddAuthQuery(json, "heroItemUpgrade", node => new HeroItemUpgradeResponse(node), handler,
                                 errorHandler);
        }

        /// <summary>
        /// Sends a single item id and hero id; the reply is passed through raw.
        /// </summary>
        public static void HeroItemUnEquip(int itemId,
                                           int heroId,
                                           Action<JSONNode> handler,
                                           Action<RpcError> errorHandler)
        {
            var obj = new JSONObject();
            obj.Add("itemId", itemId);
            obj.Add("heroId", heroId);

            Phoenix.AddAuthQuery(obj, "heroItemUnEquip", node => node, handler, errorHandler);
        }

        /// <summary>
        /// Unlike HeroItemUnEquip, takes a list of item ids and sends them as one array for one
        /// hero.
        /// </summary>
        public static void HeroItemEquip(List<int> items, int heroId, Action<JSONNode> handler,
                                         Action<RpcError> errorHandler)
        {
            var itemIds = new JSONArray();
            items.ForEach(itemId =>
            {
                itemIds.Add(itemId);
            });

            var obj = new JSONObject();
            obj.Add("items", itemIds);
            obj.Add("heroId", heroId);

            Phoenix.AddAuthQuery(obj, "heroItemEquip", node => node, handler, errorHandler);
        }

        public static void DailyQuest(Action<JSONNode> handler, Action<RpcError> errorHandler)
        {
            Phoenix.AddAuthQuery(new JSONObject(), "dailyQuest", node => node, handler, errorHandler);
        }

        public struct DailyBonusFarmResponse
        {
            public readonly bool Success;

            public readonly DailyBonusResponse DailyBonus;

            public readonly List<RewardItem> Rewards;

            /// <summary>
            /// Combines three parts of one reply: the success flag, a nested DailyBonusResponse for
            /// the refreshed state, and reward items under "reward.items".
            /// </summary>
            public DailyBonusFarmResponse(JSONNode response)
            {
                Success = response["success"].AsBool;

                Rewards = new List<RewardItem>();

                // Built even when "dailyBonus" is absent; its fields then read as whatever the
                // placeholder yields.
                DailyBonus = new DailyBonusResponse(response["dailyBonus"]);

                // Rewards come from "reward" then "items". DailyQuestFarmResponse and
                // PaymentCompleteResponse use this same nesting, while other replies use a flat
                // "rewards" array.
                var node = response["reward"];
                if (node != null)
                {
                    var items = node["items"].AsArray;
                    foreach (JSONNode item in items)
                    {
                        Rewards.Add(new RewardItem(item));
                    }
                }
            }
        }

        /// <summary>
        /// Attaches the client clock under "timestamp". LootBoxFarm sends the same kind of value as
        /// "clientTimestamp".
        /// </summary>
        public static void DailyBonusFarm(Action<DailyBonusFarmResponse> handler, Action<RpcError> errorHandler)
        {
            var obj = new JSONObject();
            obj.Add("timestamp", UnixTime.Microtime());
            Phoenix.AddAuthQuery(obj, "dailyBonusFarm", node => new DailyBonusFarmResponse(node), handler, errorHandler);
        }

        /// <summary>
        /// Pairs a quest id with its progress count, read from "id" and "progress".
        /// </summary>
        public struct DailyQuestPart
        {
            public readonly int Id;

            public readonly int Progress;

            public DailyQuestPart(JSONNode response)
            {
                Id       = response["id"].AsInt;
                Progress = response["progress"].AsInt;
            }
        }

        public struct DailyQuestFarmResponse
        {
            public readonly bool Success;

            public readonly List<RewardItem> Rewards;

            /// <summary>
            /// Same reward nesting as DailyBonusFarmResponse, but without the nested bonus state.
            /// </summary>
            public DailyQuestFarmResponse(JSONNode response)
            {
                Success = response["success"].AsBool;

                Rewards = new List<RewardItem>();

                var node = response["reward"];
                if (node != null)
                {
                    var items = node["items"].AsArray;
                    foreach (JSONNode item in items)
                    {
                        Rewards.Add(new RewardItem(item));
                    }
                }
            }
        }

        public static void DailyQuestFarm(Action<DailyQuestFarmResponse> handler, Action<RpcError> errorHandler)
        {
            Phoenix.AddAuthQuery(new JSONObject(), "dailyQuestFarm", node => new DailyQuestFarmResponse(node), handler,
                                 errorHandler);
        }

        public static void DailyQuestRefresh(Action<JSONNode> handler, Action<RpcError> errorHandler)
        {
            Phoenix.AddAuthQuery(new JSONObject(), "dailyQuestRefresh", node => node, handler, errorHandler);
        }

        public struct PaymentCompleteResponse
        {
            public readonly bool Result;

            public readonly string Error;

            public readonly List<RewardItem> Rewards;

            /// <summary>
            /// Result and Error are both read, so callers can tell a rejected payment (Result
            /// false, Error set) from an RpcError raised by the transport.
            /// </summary>
            public PaymentCompleteResponse(JSONNode response)
            {
                Result = response["result"].AsBool;
                // Uses the implicit string conversion, so a missing "error" key does not throw
                // here.
                Error = response["error"];
                
                Rewards = new List<RewardItem>();
                var node = response["reward"];
                if (node != null)
                {
                    var items = node["items"].AsArray;
                    foreach (JSONNode item in items)
                    {
                        Rewards.Add(new RewardItem(item));
                    }
                }
            }
        }

        /// <summary>
        /// Sends the store transaction id, the raw receipt and a metadata object built from the
        /// Unity IAP product plus the caller's storeId.
        /// </summary>
        public static void ProcessPayment(Product product,
                                          string storeId,
                                          Action<PaymentCompleteResponse> handler,
                                          Action<RpcError> errorHandler)
        {
            var transactionId = product.transactionID;
            var receipt = product.receipt;
            // This initial empty object is replaced in the block below before it is used.
            var metaData = new JSONObject();

            {
                var metaDataObj = new JSONObject();
                metaDataObj.Add("isoCurrencyCode", product.metadata.isoCurrencyCode);
                metaDataObj.Add("localizedDescription", product.metadata.localizedDescription);
                metaDataObj.Add("localizedPriceString", product.metadata.localizedPriceString);
                metaDataObj.Add("localizedTitle", product.metadata.localizedTitle);
                metaDataObj.Add("storeId", storeId);
                // Unity IAP exposes localizedPrice as decimal; it is cast to double so it can be
                // stored as a JSON number, and very precise values can lose digits.
                metaDataObj.Add("localizedPrice", (double)product.metadata.localizedPrice);
                metaData = metaDataObj;
            }

            {
                var obj = new JSONObject();
                obj.Add("transactionId", transactionId);
                obj.Add("receipt", receipt);
                obj.Add("metaData", metaData);

                // Like every other call here, this only queues the query; the payment outcome
                // arrives later through handler or errorHandler.
                Phoenix.AddAuthQuery(obj, "processPayment", node => new PaymentCompleteResponse(node), handler,
                                     errorHandler);
            }
        }

        /// <summary>
        /// Sends an empty request to "test" and keeps only the reply's "result" boolean.
        /// </summary>
        public static void TestCall(Action<bool> handler, Action<RpcError> errorHandler)
        {
            Phoenix.AddAuthQuery(new JSONObject(), "test", node => node["result"].AsBool, handler, errorHandler);
        }

        /// <summary>
        /// Uses AddSyncQuery, which, unlike the other two entry points, also takes a prepareHandler
        /// passed straight through from the caller.
        /// </summary>
        public static void UnlockStage(int stageId, Action<object> handler, Action<RpcError> errorHandler, Action prepareHandler)
        {
            var obj = new JSONObject();
            obj.Add("stageId", stageId);
            Phoenix.AddSyncQuery(obj, "unlockStage", node => node, handler, errorHandler, prepareHandler);
        }

        public struct StartMissionResponse
        {
            public readonly int AttemptId;
            public readonly JSONNode Config;

            /// <summary>
            /// Keeps the attempt id for EndMission and also the whole reply as Config, so AttemptId
            /// is duplicated inside Config.
            /// </summary>
            public StartMissionResponse(JSONNode response)
            {
                AttemptId = response["attemptId"].AsInt;
                Config = response;
            }
        }
        
        /// <summary>
        /// Sends the mission id and the current team's hero ids. The team is read from LocalStorage
        /// when this method runs.
        /// </summary>
        public static void StartMission(int missionId,
                                        Action<StartMissionResponse> successHandler,
                                        Action<RpcError> errorHandler, Action prepareHandler)
        {
            var heroes = new JSONArray();
            var obj    = new JSONObject();
            obj.Add("heroes", heroes);
            obj.Add("missionId", missionId);

            // Each hero id is wrapped in a JSONNumber and appended in the order
            // LocalStorage.Team.Get() yields them.
            foreach (var heroId in LocalStorage.Team.Get())
            {
                heroes.Add(new JSONNumber(heroId));
            }

            Phoenix.AddSyncQuery(obj, "missionStart", node => new StartMissionResponse(node), successHandler, errorHandler, prepareHandler);
        }

        /// <summary>
        /// Builds exactly the same payload as StartMission but calls "missionTest"; its reply is
        /// parsed into the same StartMissionResponse.
        /// </summary>
        public static void TestMission(int missionId,
                                       Action<StartMissionResponse> successHandler,
                                       Action<RpcError> errorHandler, Action prepareHandler)
        {
            var heroes = new JSONArray();
            var obj    = new JSONObject();
            obj.Add("heroes", heroes);
            obj.Add("missionId", missionId);

            foreach (var heroId in LocalStorage.Team.Get())
            {
                heroes.Add(new JSONNumber(heroId));
            }

            Phoenix.AddSyncQuery(obj, "missionTest", node => new StartMissionResponse(node), successHandler,
                                 errorHandler, prepareHandler);
        }

        /// <summary>
        /// The parameter named missionId is sent under "slotId", and the reply still becomes a
        /// StartMissionResponse.
        /// </summary>
        public static void StartSlot(int missionId,
                                     Action<StartMissionResponse> successHandler,
                                     Action<RpcError> errorHandler, Action prepareHandler)
        {
            var heroes = new JSONArray();
            var obj    = new JSONObject();
            obj.Add("heroes", heroes);
            obj.Add("slotId", missionId);

            foreach (var heroId in LocalStorage.Team.Get())
            {
                heroes.Add(new JSONNumber(heroId));
            }

            Phoenix.AddSyncQuery(obj, "attackSlot", node => new StartMissionResponse(node), successHandler, errorHandler, prepareHandler);
        }

        /// <summary>
        /// Sends the slot id (the missionId parameter) and a seconds value, and returns the raw
        /// reply.
        /// </summary>
        public static void AccelerateSlot(int missionId,
                                          int seconds,
                                          Action<JSONNode> successHandler,
                                          Action<RpcError> errorHandler, Action prepareHandler)
        {
            var obj = new JSONObject();
            obj.Add("seconds", seconds);
            obj.Add("slotId", missionId);

            Phoenix.AddSyncQuery(obj, "accelerateStageSlot", node => node, successHandler, errorHandler, prepareHandler);
        }

        /// <summary>
        /// Asks for one user's info by id through AddSyncQuery and returns the raw node.
        /// </summary>
        public static void GetUserInfo(int userId,
                                       Action<JSONNode> successHandler,
                                       Action<RpcError> errorHandler, Action prepareHandler)
        {
            var obj = new JSONObject();
            obj.Add("userId", userId);

            Phoenix.AddSyncQuery(obj, "userInfo", node => node, successHandler, errorHandler, prepareHandler);
        }

        public struct GetTopResponse
        {
            public readonly int MyPlace;
            public readonly List<UserPlaceInfo> TopRows;

            public struct UserPlaceInfo
            {
                public readonly int    UserId;
                public readonly int    Place;
                public readonly string Name;
                public readonly int    Level;
                public readonly int    Amount;

                public UserPlaceInfo(int userId, int place, string name, int level, int amount)
                {
                    UserId = userId;
                    Place  = place;
                    Name   = name;
                    Level  = level;
                    Amount = amount;
                }
            }

            /// <summary>
            /// Rows keep reply order. MyPlace is read separately from "myPlace", so the caller's
            /// own place is available even if it is not among the rows.
            /// </summary>
            public GetTopResponse(JSONNode response)
            {
                TopRows = new List<UserPlaceInfo>();

                foreach (JSONNode topRow in response["top"].AsArray)
                {
                    TopRows.Add(new UserPlaceInfo(
                                                  topRow["userId"].AsInt,
                                                  topRow["place"].AsInt,
                                                  topRow["name"].Value,
                                                  topRow["level"].AsInt,
                                                  topRow["amount"].AsInt
                                                 )
                               );
                }

                MyPlace = response["myPlace"].AsInt;
            }
        }

        /// <summary>
        /// The board is chosen by "top" and "type" strings. previous is sent as a boolean and is
        /// not interpreted here.
        /// </summary>
        public static void GetTop(string topName,
                                  string type,
                                  bool previous,
                                  Action<GetTopResponse> successHandler,
                                  Action<RpcError> errorHandler, Action prepareHandler)
        {
            var obj = new JSONObject();
            obj.Add("top", topName);
            obj.Add("type", type);
            obj.Add("previous", previous);

            Phoenix.AddSyncQuery(obj, "getTop", node => new GetTopResponse(node), successHandler, errorHandler, prepareHandler);
        }

        /// <summary>
        /// Sends the single enabled flag under the key "global".
        /// </summary>
        public static void SetNotifications(bool enabled, Action<object> handler, Action<RpcError> errorHandler)
        {
            var obj = new JSONObject();
            obj.Add("global", enabled);

            Phoenix.AddAuthQuery(obj, "notifyChange", node => node, handler, errorHandler);
        }

        public struct MissionEndResponse
        {
            /// <summary>
            /// Unlike the other fields, Victory is not readonly, so a copy of the struct can have
            /// it reassigned.
            /// </summary>
            public          bool            Victory;
            public readonly List<Pair<int, int>>         Reward;
            public readonly List<Pair<int, int>>         Bonus;
            public readonly List<Objective> Objectives;

            /// <summary>
            /// Logs the full reply text, then reads the victory flag, the reward list, the bonus
            /// list and the objectives, each list in reply order.
            /// </summary>
            public MissionEndResponse(JSONNode response)
            {
                Debug.Log(response.ToString());
                Victory = response["victory"].AsBool;
                Reward  = new List<Pair<int, int>>();

                foreach (JSONNode item in response["reward"].AsArray)
                {
                    Reward.Add(new Pair<int, int>(
                                                  item["typeId"].AsInt,
                                                  item["amount"].AsInt
                                                 )
                              );
                }

                Bonus = new List<Pair<int, int>>();

                // Bonus rewards are collected only when bonus.state is exactly 1. Any other value,
                // including a missing state read as 0, leaves Bonus empty even if a reward array
                // is present.
                var bonusState = response["bonus"]["state"].AsInt;
                if(bonusState == 1)
                {
                    foreach (JSONNode item in response["bonus"]["reward"].AsArray)
                    {
                        Bonus.Add(new Pair<int, int>(
                                                      item["typeId"].AsInt,
                                                      item["amount"].AsInt
                                                     )
                                 );
                    }
                }

                Objectives = new List<Objective>();
                foreach (JSONNode result in response["objectives"].AsArray)
                {
                    Objectives.Add(new Objective(result));
                }
            }
        }

        /// <summary>
        /// Its fields are public and mutable. IsMain marks the objective flagged "isMain" in the
        /// reply.
        /// </summary>
        public struct Objective
        {
            public string AssetKey;
            public int Progress;
            public int Count;
            public bool IsMain;

            public Objective(JSONNode node)
            {
                AssetKey = node["assetKey"].Value;
                Progress = node["progress"].AsInt;
                Count = node["count"].AsInt;
                IsMain = node["isMain"].AsBool;
            }
        }

        /// <summary>
        /// The shared reward element for lootbox, arena, promo, daily and payment replies. Both
        /// fields come from "typeId" and "amount", and both are mutable.
        /// </summary>
        public struct RewardItem
        {
            public int TypeId;

            public int Amount;

            public RewardItem(JSONNode node)
            {
                TypeId = node["typeId"].AsInt;
                Amount = node["amount"].AsInt;
            }
        }

        /// <summary>
        /// Takes the attempt id from StartMissionResponse and the recorded moves, which are sent as
        /// a string array in list order.
        /// </summary>
        public static void EndMission(int attemptId, List<string> moves, Action<MissionEndResponse> successHandler, Action<RpcError> errorHandler)
        {
            var obj = new JSONObject();

            var _moves = new JSONArray();
            obj.Add("moves", _moves);
            obj.Add("attemptId", attemptId);

            // A null moves list throws here, after the payload is started but before anything is
            // queued or the sleep timeout is changed.
            foreach (var item in moves)
            {
                _moves.Add(item);
            }

            // Returns screen sleep to the system setting when the mission is being ended, before
            // the query is queued, so it happens even if the request later fails.
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
            // Uses AddQuery with its boolean set to false, the only call here that does so.
            Phoenix.AddQuery(obj, "missionEnd", false, n => new MissionEndResponse(n), successHandler, errorHandler);
        }

        /// <summary>
        /// Adds device, push and language fields to a request object. Registration and Auth call it
        /// before any call-specific fields are added.
        /// </summary>
        private static void AttachRequestParams(JSONObject obj)
        {
            try
            {
                // Push fields are added only while the OneSignal subscription reports subscribed;
                // otherwise "oneSignalId" and "pushToken" are left out.
                var oneSignalState = OneSignal.GetPermissionSubscriptionState();
                if (oneSignalState.subscriptionStatus.subscribed)
                {
                    obj["oneSignalId"] = oneSignalState.subscriptionStatus.userId;
                    obj["pushToken"] = oneSignalState.subscriptionStatus.pushToken;
                }

                // A null advertising id is replaced with an empty string, so "deviceId" is always
                // present when this line is reached.
                obj["deviceId"] = GameState.AdvertisingId == null ? string.Empty : GameState.AdvertisingId;

                obj["lang"] = LocalStorage.Language.Get();
            }
            catch (Exception e)
            {
                // Exceptions are logged and swallowed, so the request is still sent with whatever
                // fields were set before the throw. If the OneSignal lookup throws, "deviceId" and
                // "lang" are missing too.
                Debug.Log("Error: AttachRequestParams / " + e.Message);
            }
        }
    }
}
