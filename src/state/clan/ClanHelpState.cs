/*
 * Holds the daily clan help status, refreshed from server config in UpdateInternal: the ids of
 * members already helped, the help received, and whether farming is allowed. Derived props turn
 * these into a send count, a send limit, a can-send flag and a marker flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ui.rpc;
using ui.x.prop;
using utils.SimpleJSON;

namespace state.clan {
  public class ClanHelpState : utils.BaseState {
    public readonly Prop<int> HelpSent;
    public readonly Prop<int> HelpSendLimit;
    public readonly AVar<int> HelpRcvd = new AVar<int>(0);
    public int HelpRcvdLimit;
    public Prop<bool> CanSend;
    public readonly AVar<bool> CanFarm;
    public readonly Prop<bool> Marker;
    private readonly AVar<List<int>> _helpSent = new AVar<List<int>>(new List<int>());

    public ClanHelpState() : base(true, true) {
      CanFarm = new AVar<bool>(false);
      HelpSent = Ext.Map(_helpSent, (v) => {
        return v.Count;
      });
      // The limit is the member count minus one; for example, 20 members give a limit of 19.
      HelpSendLimit = Ext.Map(GameState.ClanState.MembersCount, (v) => {
        return v - 1;
      });
      // True while some member other than the local player is missing from the sent id list; an
      // empty member list gives false.
      CanSend = AFunc<bool>.Of(_helpSent, GameState.ClanState.Members, (sent, members) => {
        return Enumerable.Any(members, (m) => {
          return !m.Me && !sent.Contains(m.Id);
        });
      });
      // The marker needs clan membership plus either sending or farming being available.
      Marker = AFunc<bool>.Of(GameState.ClanState.InClan, CanSend, CanFarm, (a, b, c) => {
        return a && (b || c);
      });
    }

    protected override void UpdateInternal(JSONNode config) {
      // The sent list is replaced wholesale, not merged, so ids absent from the config drop out of
      // it.
      _helpSent.Set(Enumerable.ToList(Enumerable.Select(config["sent"].AsArray.Children, (c) => {
        return c.AsInt;
      })));
      ExpireTs = config["nextUpdateTimestamp"].AsInt;
      HelpRcvd.Set(config["farmed"].AsInt);
      CanFarm.Set(config["canFarm"].AsBool);
    }

    protected override void UpdateFromServer() {
      Rpc.DailyHelp();
    }
  }
}
