/*
 * Initializes and activates Google Play Games and signs the local user in, with a time limit.
 * InitPlayGames starts the WaitPlayGamesInit timer and the sign-in side by side; whichever
 * finishes first sets the shared static flag, and the returned coroutine waits on that flag.
 */
using System.Collections;
using api;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using ui.scene.splashLoader;
using UnityEngine;

namespace system
{
    internal static class GooglePlayGameInit
    {
        private static bool _playGameInitCompleted = false;

        internal static IEnumerator InitPlayGames()
        {
            Debug.Log("Start init playgames at " + Time.realtimeSinceStartup);
            var config = new PlayGamesClientConfiguration.Builder()
                .WithInvitationDelegate((Invitation invitation, bool shouldAutoAccept) => {})
                .RequestServerAuthCode(false)
                .RequestIdToken()
                .Build();

            PlayGamesPlatform.InitializeInstance(config);
            PlayGamesPlatform.DebugLogEnabled = true;
            PlayGamesPlatform.Activate();

            if (Social.Active != null)
            {
                ui.scene.Global.Instance.StartCoroutine(WaitPlayGamesInit());
                Social.localUser.Authenticate((bool success) =>
                {
                    // Set on both success and failure, so a failed sign-in still ends the wait;
                    // only a success sends the connected stat event.
                    _playGameInitCompleted = true;
                    if (success)
                    {
                        stat.StatEvents.Global.GooglPlayGameConnected();
                    }
                });
            }

            yield return new WaitUntil(() => _playGameInitCompleted);
            Debug.Log("End init playgames at " + Time.realtimeSinceStartup);
        }

        private static IEnumerator WaitPlayGamesInit()
        {
            // A stored UserId of 0 marks a user who is not yet registered and gets 15 seconds to
            // sign in; any other user gets 1 second.
            int seconds = System.Convert.ToInt32(storage.LocalStorage.UserId, 10) == 0 ? 15 : 1;
            yield return new WaitForSeconds(seconds);
            _playGameInitCompleted = true;
        }
    }
}
