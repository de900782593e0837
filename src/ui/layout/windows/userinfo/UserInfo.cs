/*
 * Holds the profile of one player, built either from a server JSON profile or from a loaded clan
 * member. A JSON profile can also carry a pending clan request. Both constructors end by calling
 * UpdateCapabilities, which compares the player with the local user's clan state to set the action
 * flags. Kick clears the clan and recomputes them.
 */
using System.Collections.Generic;
using System.Linq;
using state;
using state.clan;
using system.storage;
using utils.lang;
using utils.SimpleJSON;

namespace ui.layout.windows.userinfo
{
    public class UserInfo
    {
        /// <summary>
        /// Non-null only when the JSON constructor gets a request. That alone enables
        /// CanAcceptRequest and blocks CanInvite.
        /// </summary>
        public readonly ClanRequest Request;

        public readonly int Id;
        public readonly string Name;
        public readonly int AllianceRole;
        public readonly int Level;
        public readonly long Crest;
        public int ClanId;
        public readonly string ClanName;

        public readonly List<Pair<int, int>> Heroes;

        public bool CanMakeLeader;
        public bool CanMakeOfficer;
        public bool CanUnmakeOfficer;
        public bool CanKickFromClan;
        public bool CanInvite;
        public bool CanAcceptRequest;

        public UserInfo(JSONNode config, ClanRequest request)
        {
            Request = request;
            Id = config["id"].AsInt;
            Name = config["name"].Value;
            Level = config["level"].AsInt;
            ClanId = config["allianceId"].AsInt;

            // Clan fields are read only for players in a clan; otherwise role and crest stay 0 and
            // the clan name stays null. long.Parse throws if the emblem text is not a number.
            if (ClanId > 0)
            {
                AllianceRole = config["allianceRole"].AsInt;
                Crest = long.Parse(config["emblem"].Value);
                ClanName = config["allianceName"].Value;
            }

            Heroes = config["heroes"].AsArray.Children
                .Select(c => new Pair<int, int>(c["typeId"].AsInt, c["level"].AsInt))
                .ToList();

            UpdateCapabilities();
        }

        public UserInfo(ClanMember member, int clanId, long crest, string clanName)
        {
            Id = member.Id;
            Name = member.Name;
            Level = member.Level;
            AllianceRole = member.Role;
            Crest = crest;
            ClanId = clanId;
            ClanName = clanName;
            Heroes = member.Heroes;

            UpdateCapabilities();
        }

        public void Kick()
        {
            ClanId = 0;
            UpdateCapabilities();
        }

        private void UpdateCapabilities()
        {
            var cs = GameState.ClanState;
            var myId = int.Parse(LocalStorage.UserId);
            var inMyClan = cs.InClan.Get() && cs.ClanId == ClanId;

            // Leaders can kick anyone in their own clan except themselves, while officers can kick
            // only players whose role value is 1. Example: an officer viewing a same-clan player
            // with role 1 gets true, but gets false for a role 0xff player.
            CanKickFromClan = inMyClan
                              && (cs.Leader.Get() || cs.Officer.Get() && AllianceRole == 1)
                              && Id != myId;
            // The viewer must lead a clan, and the player must be clanless and at or above the
            // clan's required level. The member count must also be below ClanState.MaxMembers.
            CanInvite = Request == null
                        && cs.InClan.Get()
                        && cs.Leader.Get()
                        && ClanId == 0
                        && Level >= cs.RequiredLevel.Get()
                        && cs.Members.Get().Count < ClanState.MaxMembers;
            CanAcceptRequest = Request != null;
        }
    }
}
