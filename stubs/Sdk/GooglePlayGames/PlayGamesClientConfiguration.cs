// Stand-in for the sign-in SDK's client configuration (GooglePlayGames.BasicApi): holds what its Builder was given.
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi
{
    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);

    public class PlayGamesClientConfiguration
    {
        private PlayGamesClientConfiguration(Builder builder)
        {
            InvitationDelegate = builder.InvitationDelegate;
            IsRequestingAuthCode = builder.IsRequestingAuthCode;
            IsRequestingIdToken = builder.IsRequestingIdToken;
        }

        public InvitationReceivedDelegate InvitationDelegate { get; }
        public bool IsRequestingAuthCode { get; }
        public bool IsRequestingIdToken { get; }

        public class Builder
        {
            internal InvitationReceivedDelegate InvitationDelegate;
            internal bool IsRequestingAuthCode;
            internal bool IsRequestingIdToken;

            public Builder WithInvitationDelegate(InvitationReceivedDelegate invitationDelegate)
            {
                InvitationDelegate = invitationDelegate;
                return this;
            }

            /// <summary>
            /// The forceRefresh flag is ignored here; the SDK's Builder keeps it along with the
            /// request for a server auth code.
            /// </summary>
            public Builder RequestServerAuthCode(bool forceRefresh)
            {
                IsRequestingAuthCode = true;
                return this;
            }

            public Builder RequestIdToken()
            {
                IsRequestingIdToken = true;
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration(this);
            }
        }
    }
}
