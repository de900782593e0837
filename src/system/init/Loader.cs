/*
 * Runs the user part of game startup: it gets the advertising id, registers a new account when
 * needed, then authenticates and loads billing and other state from the server. UserInit is the
 * entry point. A stored UserId of 0 means there is no account yet, so Play Games sign-in, Register
 * and AuthAndBillings run one after another; a returning user runs sign-in and AuthAndBillings in
 * parallel through CoroutineHelper. Each private step turns a callback API into a coroutine by
 * setting a local done flag and waiting on it with WaitUntil.
 */
using System.Collections;
using api;
using static api.R;
using state;
using state.video;
using ui.scene.splashLoader;
using UnityEngine;
using utils.SimpleJSON;
using ws = system.ws;
using Application = UnityEngine.Application;

namespace system.init
{
    public static class Loader
    {
        private static IEnumerator Register()
        {
            bool done = false;
            // Both callbacks set done, so the coroutine ends on failure too; a failure is reported
            // through GameInit.Error.
            R.Registration(r =>
            {
                storage.LocalStorage.UserId = r.UserId;
                storage.LocalStorage.Secret = r.Token;
                stat.StatEvents.Global.Registration();
                done = true;
            }, err =>
            {
                GameInit.Instance.Error(GameInit.ErrorStateType.SomethingWentWrong);
                stat.StatEvents.Global.RegistrationFailed();
                done = true;
            });
            
            yield return new WaitUntil(() => done);
        }

        private static IEnumerator GetAdvertisingId()
        {
            Debug.Log("GetAdvertisingId");
            bool done = false;
            Application.RequestAdvertisingIdentifierAsync((advertisingId, trackingEnabled, error) =>
            {
                Debug.Log("advertisingId " + advertisingId + " " + trackingEnabled + " " + error);
                // Stored as given, even when the callback reports an error.
                GameState.AdvertisingId = advertisingId;
                done = true;
            });
            
            yield return new WaitUntil(() => done);
        }
        
        private static IEnumerator AuthAndBillings()
        {
            bool done = false;

            // Waits until library init has finished or an earlier step has reported an error, and
            // calls CheckHalt before the websocket and auth requests are made.
            yield return new WaitUntil(() => GameState.LibInit || GameInit.Instance.HasErrors);
            GameInit.Instance.CheckHalt();
            ws.WebSocketWrapper.InitInstance();

            // On success, done is set only by the GetBillings callback, after Billing.Init has
            // built the store items; the other requests below are sent without being waited for.
            R.Auth(auth =>
            {
                GameState.UpdateState(auth["userInfo"]);
                
                stat.StatEvents.Global.Auth();

                R.GetBillings(response =>
                    {
                        Billing.Instance.Init(response.ServerBillings);
                        done = true;   
                    },
                    err => { });
                
                R.DailyBonus(GameState.DailyBonusState.Init, err => { });

                R.DailyQuest(GameState.DailyQuestState.Update, err => { });

                R.RewardVideoState(Video.UpdateAvailableFarmCount, err => { });

                R.PromoEventGet(GameState.UpdatePromos, err => { });

                R.ArenaGet(resp =>
                {
                    GameState.ArenaState.MyPlace.Set(resp.Place);
                    GameState.ArenaState.SetTournamentExpireTs(resp.TourneyExpireTime);
                    GameState.ArenaState.UpdateState(resp.Arena);
                }, err => {});

                R.ArenaGetTargets(resp => GameState.ArenaState.UpdateTargets(resp.Targets), err => { });

                R.LootBoxGet(resp => GameState.LootboxState.UpdateState(resp.config), err => { });

                R.AllianceInfo(-1, node => { GameState.ClanState.UpdateFromJson(node["alliance"]);  }, err => { });

                R.AllianceDailyHelp(Gs.HandleChange, err => { });

                R.Mailbox(node => Gs.HandleChange("mailbox", node), err => { });

                // Set right after the follow-up requests are sent, before any of their responses
                // arrive.
                GameState.AuthCompleted = true;
            }, err =>
            {
                Debug.Log(err);
                stat.StatEvents.Global.AuthFailed();
                GameInit.Instance.Error(GameInit.ErrorStateType.SomethingWentWrong);
                done = true;
            });

            yield return new WaitUntil(() => done);
        }

        public static IEnumerator UserInit(CoroutineHelper helper)
        {
            ProgressLoader progress = GameInit.Instance.Progress;
            yield return GetAdvertisingId();
            
            // A registered user skips Register, and its Auth runs at the same time as the Play
            // Games sign-in.
            if (System.Convert.ToInt32(storage.LocalStorage.UserId, 10) == 0)
            {
                yield return GooglePlayGameInit.InitPlayGames();
                // With the UserInit share of 0.10, each of the three steps adds about 0.033, which
                // together match the single full increment on the other branch.
                progress.IncProgress(ProgressPartType.UserInit, 1.0 / 3);
                
                // Register runs before AuthAndBillings so that the new UserId and Secret are
                // already stored when Auth is sent.
                yield return Register();
                progress.IncProgress(ProgressPartType.UserInit, 1.0 / 3);

                yield return AuthAndBillings();
                progress.IncProgress(ProgressPartType.UserInit, 1.0 / 3);
            }
            else
            {
                yield return helper.Parallel(GooglePlayGameInit.InitPlayGames(), AuthAndBillings());
                progress.IncProgress(ProgressPartType.UserInit, 1);
            }
        }

    }
}
