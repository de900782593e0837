// Stand-in for the sign-in SDK's platform (GooglePlayGames.PlayGamesPlatform): Activate makes it Social.Active. Its
// user is signed out: Authenticate answers false unless a test sets ((LocalUser) localUser).SignInSucceeds; there is
// a server auth code only while signed in.
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        private static PlayGamesPlatform _instance;
        private readonly LocalUser _localUser = new LocalUser();
        private PlayGamesClientConfiguration _configuration;

        private PlayGamesPlatform()
        {
        }

        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance => _instance ?? (_instance = new PlayGamesPlatform());

        public ILocalUser localUser => _localUser;

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            Instance._configuration = configuration;
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public string GetServerAuthCode()
        {
            return _localUser.authenticated ? "server-auth-code" : null;
        }
    }
}
