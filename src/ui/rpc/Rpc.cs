/*
 * Static wrappers over Phoenix.AddAuthQuery that send named server methods. Each call shows a
 * spinner, sends the method with its parameters, and hides the spinner on success and on failure
 * alike. A reply carrying errorKey is shown as a localized error and skips the handler, and
 * transport errors go to MWindow.RpcError.
 */
using System.Linq;
using api;
using state;
using state.clan;
using ui.managers;
using utils.lang;
using utils.SimpleJSON;
using system.localization;

namespace ui.rpc {
  public class                                                    Rpc {
    private static void                                           CallRpc
      ( string                                                    method
      , JSONNode                                                  @params
      , System.Action<JSONNode>                                   handler
      )
    {
      MOverlay.Spinner();
      // Null parameters become an empty JSON object, and the identity mapper passes the reply to
      // the callback unchanged.
      Phoenix.AddAuthQuery(@params ?? new JSONObject(), method, node => node, (data) => {
        MOverlay.Unspinner();
        // The handler runs only when the reply has no errorKey.
        if (data["errorKey"] != null) {
          MWindow.Notify(L.Wnd.Title.Error, L.OfKey(data["errorKey"]));
          return;
        }
        handler(data);
      }, (error) => {
        MOverlay.Unspinner();
        MWindow.RpcError(error);
      }, 0);
    }

    public static void                                            FarmDailyHelp() {
      CallRpc("allianceDailyHelpFarm", null, (resp) => {
        // The reply is read as an array of objects, each turned into a pair of its typeId and
        // amount.
        MWindow.ClanHelpReward(resp.AsArray.Children.Select(c => new Pair<int, int>(c["typeId"].AsInt, c["amount"].AsInt)).ToList());
      });
    }

    public static void                                            SendDailyHelp() {
      // The reply is ignored, so only the spinner and error handling take effect.
      CallRpc("allianceDailyHelpSend", null, (resp) => {
      });
    }

    public static void                                            DailyHelp() {
      CallRpc("allianceDailyHelp", null, (resp) => {
        // The whole reply is passed on under the key ally.helpChanged.
        Gs.HandleChange("ally.helpChanged", resp);
      });
    }

    public static void                                            MailBox() {
      CallRpc("mailbox", null, (resp) => {
        Gs.HandleChange("mailbox", resp);
      });
    }

    public static void                                            ClanAccept(ClanRequest request) {
      // "by" is "user" when ByUser is set and "alliance" otherwise.
      CallRpc("allianceAccept", new JSONObject {
        { "requestId", request.RequestId },
        { "by"       , request.ByUser ? "user" : "alliance" },
      }, (resp) => {
        // The local request is dropped by its Id, not by the RequestId that was sent, and only
        // after the server succeeds.
        Gs.ClanMailState.DropRequest(request.Id);
      });
    }

    public static void                                            ClanReject(ClanRequest request) {
      CallRpc("allianceDecline", new JSONObject {
        { "requestId", request.RequestId },
        { "by"       , request.ByUser ? "user" : "alliance" },
      }, (resp) => {
        Gs.ClanMailState.DropRequest(request.Id);
      });
    }

    /// <summary>
    /// Period 0 gives the current week, 1 the previous week, and 2 or more the all-time list with
    /// previous false. Negative values count as the current week.
    /// </summary>
    public static void                                            GetTopUser(string type, int period, System.Action<JSONNode> handler) {
      CallRpc("getTop", new JSONObject {
        { "top", type },
        { "type", period < 2 ? "week" : "all" },
        { "previous", period == 1 },
      }, handler);
    }

    /// <summary>
    /// Uses the same period mapping as GetTopUser, with the top type fixed to alliance_mission.
    /// </summary>
    public static void                                            GetTopClans(int period, System.Action<JSONNode> handler) {
      CallRpc("getAllianceTop", new JSONObject {
        { "top", "alliance_mission" },
        { "type", period < 2 ? "week" : "all" },
        { "previous", period == 1 },
      }, handler);
    }
  }
}
