/*
 * Keeps the list of clan invitation requests from the mailbox and exposes a Marker that is true
 * while any request exists. Server data replaces the list, AddRequest appends one request and
 * DropRequest removes by Id; all three end with Deduplicate, so each Id appears once. ClanMember
 * and ClanRequest each parse a single JSON record, and ClanRequest routes accept and reject calls
 * to the RPC layer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ui.rpc;
using ui.x.prop;
using UnityEngine;
using utils.SimpleJSON;

namespace state.clan {
  public class ClanMailState : utils.BaseState {
    public AVar<List<ClanRequest>> Requests;
    public Prop<bool> Marker;

    public ClanMailState() : base(false, true) {
      Requests = new AVar<List<ClanRequest>>(new List<ClanRequest>());
      Marker = Ext.Map(Requests, (r) => {
        return r.Count > 0;
      });
    }

    protected override void UpdateInternal(JSONNode config) {
      Debug.Log(config);
      // Only entries whose type is "invitation" become requests; other mailbox entries are
      // dropped.
      Requests.Set(Enumerable.ToList(Enumerable.Select(Enumerable.Where(config["data"]["list"].AsArray.Children, (c) => {
        return c["type"].Value == "invitation";
      }), (c) => {
        return new ClanRequest(c);
      })));
      Deduplicate();
    }

    public void AddRequest(JSONNode config) {
      // Adds into the current list in place, then Deduplicate publishes a new list through Set.
      Requests.Get().Add(new ClanRequest(config["data"]));
      Deduplicate();
    }

    void Deduplicate() {
      // GroupBy keeps groups in first-seen order, and First keeps the earliest request for each
      // Id, so an existing entry wins over a later duplicate; for example, [A, B, A2], where A and
      // A2 share an Id, gives [A, B].
      Requests.Set(Enumerable.ToList(Enumerable.Select(Enumerable.GroupBy(Requests.Get(), (r) => {
        return r.Id;
      }), Enumerable.First<ClanRequest>)));
    }

    protected override void UpdateFromServer() {
      Rpc.MailBox();
    }

    public void DropRequest(string requestId) {
      Requests.Set(Enumerable.ToList(Enumerable.Where(Requests.Get(), (r) => {
        return r.Id != requestId;
      })));
      Deduplicate();
    }
  }

  public class ClanMember {
    public int Index;
    public readonly bool Me;
    public readonly int Id;
    public readonly int Level;
    public readonly int Role;
    public readonly string Name;
    public readonly List<global::utils.lang.Pair<int, int>> Heroes;
    public readonly int PointsWeek;
    public readonly int PointsTotal;

    public ClanMember(JSONNode node, int myId) {
      Id = node["id"].AsInt;
      // Me marks the local player's own record by comparing the id with myId.
      Me = Id == myId;
      Level = node["level"].AsInt;
      Role = node["allianceRole"].AsInt;
      Name = node["name"].Value;
      // Each hero becomes a pair of typeId and level.
      Heroes = Enumerable.ToList(Enumerable.Select(node["heroes"].AsArray.Children, (c) => {
        return new global::utils.lang.Pair<int, int>(c["typeId"].AsInt, c["level"].AsInt);
      }));
      PointsWeek = (int)(node["scoreWeek"]);
      PointsTotal = (int)(node["scoreAll"]);
    }
  }

  public class ClanRequest {
    public string Id;
    public int RequestId;
    public bool ByUser;
    public int UserId;
    public int ClanId;
    public long ClanCrest;
    public string UserName;
    public int UserLevel;
    public string ClanName;
    public int Ts;
    public int ExpireTs;

    public ClanRequest(JSONNode config) {
      Id = config["id"].Value;
      RequestId = config["requestId"].AsInt;
      ByUser = config["by"].Value == "user";
      UserId = config["userId"].AsInt;
      ClanId = config["allianceId"].AsInt;
      // The crest is parsed only for clan-sent requests; long.Parse throws if the value is missing
      // or not numeric, and user-sent requests keep 0.
      if (!ByUser) {
        ClanCrest = long.Parse(config["clanCrest"].Value);
      }

      ClanName = config["clanName"].Value;
      UserName = config["userName"].Value;
      UserLevel = config["userLevel"].AsInt;
      Ts = config["ts"].AsInt;
      ExpireTs = config["expireTs"].AsInt;
    }

    public void Accept() {
      // User-sent requests go through RpcLock.UserInfo with the user's id and this request;
      // clan-sent ones call Rpc.ClanAccept directly.
      if (ByUser) {
        RpcLock.UserInfo(UserId, this);
      } else {
        Rpc.ClanAccept(this);
      }
    }

    public void Reject() {
      Rpc.ClanReject(this);
    }
  }
}
