/*
 * Runs the app's startup sequence and its per-frame loop from a scene object. Start sets up the
 * SDKs, the ticker and the GameInit singleton, then starts the Init coroutine. Init first plays
 * the local splash, then installs a stage-change handler that reports timings and sets loader
 * messages, and then runs GameInit. When GameInit finishes, Init shows an update window, an error
 * window, or calls OnGuiReady. OnGuiReady restores the audio settings and either takes a tutorial
 * path or opens the village. Each frame, Update pumps the ticker, the props and the UI, and
 * pausing the app drops the websocket while resuming reconnects it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using GoogleMobileAds.Api;
using ui.assets;
using ui.layout;
using ui.managers;
using ui.managers.spam;
using ui.rpc;
using ui.scene.splashLoader;
using ui.scene.splashLoader.indexer;
using ui.scene.splashLoader.indexer.indexEvent;
using ui.x;
using ui.x.prop;
using utils.lang;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Stopwatch = System.Diagnostics.Stopwatch;
using ProgressPartType = system.init.ProgressPartType;
using IndexerState = ui.scene.splashLoader.GameInit.ErrorStateType;
using IndexerResponse = api.R.IndexerResponse;


namespace ui.scene
{
    public sealed class GameScene : MonoBehaviour
    {
        /// <summary>
        /// Seconds spent in Update's tick calls, summed only over frames 201 to 350.
        /// </summary>
        private double spentTime;

        /// <summary>
        /// Local packs are loaded before the preloader starts, and the preloader gets GameInit's
        /// own progress and message props, so the splash shows the same progress that the later
        /// stages update.
        /// </summary>
        private IEnumerator Splash(Prop<double> progress, Prop<system.localization.L> message)
        {
            yield return AssetManager.LoadLocalPacks();
            MMain.Preloader(progress, message);
            MMain.FixIphoneX();
        }
        
        private IEnumerator Init()
        {
            var gameInit = GameInit.Instance;
            var progress = gameInit.Progress;
            
            // startTimer is the reference point for every loader stat, so each reported value is
            // seconds since Init began rather than since the previous stage.
            var startTimer = Time.realtimeSinceStartup;
            system.stat.StatEvents.Loader.State("LoaderSplash");

            yield return Splash(
                progress.Progress,
                progress.Message
            );

            system.stat.StatEvents.Loader.State("LoaderStart", new Dictionary<string, object>{
                {"duration", Time.realtimeSinceStartup - startTimer}
            });
            // Remembers which "state_X" keys were already reported, so a stage entered twice logs
            // its start time only the first time. The "complete_X" event for the stage being left
            // is still sent on every transition.
            Dictionary<string, bool> alreadyStarted = new Dictionary<string, bool>{};
            // Receives the new stage and the stage being left. Null as the previous stage means
            // nothing has completed yet, so no completion event is sent.
            gameInit.OnStateChanged = delegate(ProgressPartType type, ProgressPartType from) {
                if (from != ProgressPartType.Null) {
                  system.stat.StatEvents.Loader.State("LoaderState", new Dictionary<string, object>{
                      {"complete_" + from, Time.realtimeSinceStartup - startTimer}
                  });
                }
                var repName = "state_" + type;
                var state = alreadyStarted.GetOrDefault(repName, false);
                if (!state) {
                    system.stat.StatEvents.Loader.State("LoaderState", new Dictionary<string, object>{
                        {repName, Time.realtimeSinceStartup - startTimer}
                    });
                  alreadyStarted[repName] = true;
                }
                switch (type)
                {
                    case ProgressPartType.GetIndexer:
                        progress.Message.Set(system.localization.L.Loader.Indexer);
                        break;
                    case ProgressPartType.DownloadIndexer:
                        break;
                    case ProgressPartType.DownloadAssets:
                        // Byte counters become megabytes rounded to two places, e.g. 3,670,016
                        // bytes gives 3.5. The message is set once, when the stage is entered, so
                        // it shows the counters as they are at that moment.
                        var allSize = Math.Round(Indexer.DownloadTotal / 1024f / 1024f, 2);
                        var currentSize = Math.Round(Indexer.DownloadCurrent / 1024f / 1024f, 2);
                        progress.Message.Set(system.localization.L.Loader.DownloadAssets(currentSize, allSize));
                        break;
                    case ProgressPartType.InitLib:
                        progress.Message.Set(system.localization.L.Loader.InitLib);
                        break;
                    case ProgressPartType.SetLanguage:
                        progress.Message.Set(system.localization.L.Loader.SetLanguage);
                        break;
                    case ProgressPartType.LoadAssets:
                        progress.Message.Set(system.localization.L.Loader.LoadAssets);
                        break;
                }
            };
            // Holds the absolute start time at first; it becomes an elapsed value only on the
            // success branch below.
            var duration = Time.realtimeSinceStartup;
            // The callback runs when GameInit completes, either normally or through a halt.
            // UpdateRequired is checked first because HasErrors is also true for it, and it needs
            // its own window.
            yield return gameInit.Run(
                delegate
                {
                    system.stat.StatEvents.Loader.State("LoaderComplete", new Dictionary<string, object>{
                      {"duration", Time.realtimeSinceStartup - startTimer}
                    });
                    if (gameInit.ErrorState == GameInit.ErrorStateType.UpdateRequired)
                    {
                        MWindow.UpdateWindow();
                        return;
                    }
                    if (gameInit.HasErrors)
                    {
                        var msg = gameInit.ErrorMessages;
                        // Start is handed to the error window as a callback; if it is invoked, the
                        // whole startup repeats, including creating a new GameInit.
                        MWindow.InitError(Start, msg.First, msg.Second);
                        system.stat.StatEvents.Loader.State("LoaderError", new Dictionary<string, object>{
                          {"state", gameInit.ErrorState}
                        });
                        return;
                    }
                    duration = Time.realtimeSinceStartup - duration;
                    system.stat.StatEvents.Show.Window("LoaderComplete", new Dictionary<string, object>{
                        {"hasErrors", gameInit.HasErrors},
                        {"duration", duration }
                    });

                    OnGuiReady();
                }
            );
        }

        private void OnGuiReady()
        {
            system.sound.Audio.SetMusic(system.storage.LocalStorage.MusicOn.Get());
            system.sound.Audio.SetSound(system.storage.LocalStorage.SoundOn.Get());
            // The permanent player-level value; only a value of 1 tries the tutorial flow first.
            var tut = state.GameState.OfTypeId(state.PermanentId.IdPlayerLevel).NumValue.Get();
            // When TryTutorial returns true it has already chosen the screen, so the spam manager,
            // the village and the ready window are skipped.
            if (tut == 1 && TryTutorial())
            {
                return;
            }
            SpamManager.Start();
            MHeader.Default();
            MFooter.Navigation(NavigationKind.InVillage);
            MMain.Village();
            MWindow.ReadyLoad();
        }

        /// <summary>
        /// Returns true when it has taken over navigation. If mission 7's value is 1, it opens the
        /// stage map and completes mission 7, unless item 610 already has a positive value, in
        /// which case it returns false and the village opens. Otherwise it clears the saved team
        /// and starts mission 5.
        /// </summary>
        private bool TryTutorial()
        {
            if (state.GameState.OfTypeId<state.items.SMission>(7).NumValue.Get() == 1)
            {
                if (state.GameState.OfTypeId(610).NumValue.Get() > 0)
                {
                    return false;
                }
                MMain.StageMap();
                MHeader.Default();
                MFooter.Navigation(NavigationKind.InMap);
                tutor.runner.Scenarios.CompleteMission(7);
                return true;
            }
            system.storage.LocalStorage.Team.Set(new List<int>{});
            RpcLock.StartMission(5);
            return true;
        }

        #region Start

        /// <summary>
        /// The order of the steps matters. Init must start last, because it reads
        /// GameInit.Instance, which throws until Instantiate has run.
        /// </summary>
        private void Start()
        {
            var go = new GameObject("AppMetrica");
            go.AddComponent<AppMetrica>();

            DontDestroyOnLoad(go);
  
            AppMetrica.Instance.SetStatisticsSending(true);
            AppMetrica.Instance.RequestAppMetricaDeviceID(delegate (string id, YandexAppMetricaRequestDeviceIDError? err) {
                Debug.Log("AppMetrica: Id: " + id);
                Debug.Log("AppMetrica: Error: " + err);
            });


            // Attaches the clock handler to OnTick before any frame is ticked, and sets up buttons
            // and video.
            Ticker.InitTicker();
            GameInit.Instantiate(this);
            // Cleared on every start, including a rerun from the init error window.
            state.GameState.LibInit = false;
            Screen.orientation = ScreenOrientation.Portrait;
            system.OneSignalWrapper.Init();
            Facebook.Unity.FB.Init();

            // Initialize the Google Mobile Ads SDK.
            string appId = "YOUR_ADMOB_APP_ID";
            MobileAds.Initialize(appId);
            
            StartCoroutine(Init());
        }

        #endregion

        #region Input

        /// <summary>
        /// SceneTick raises OnTick, so the ticker's clock handler and any other subscribers (such
        /// as the keyboard poll) run once per frame, before the props and the UI update.
        /// </summary>
        public void Update()
        {
            var tickFrameStart = Time.realtimeSinceStartup;
            var sw = Stopwatch.StartNew();
            Ticker.SceneTick();
            BaseProp.Tick();
            UiRoot.Update();
            sw.Stop();
            // ElapsedMilliseconds is a whole number, so frames shorter than 1 ms add nothing; a 7
            // ms frame adds 0.007 seconds.
            var spend = sw.ElapsedMilliseconds;

            // Measures a 150-frame window that leaves out the first 200 frames of startup.
            if (Time.frameCount > 200 && Time.frameCount <= 350)
            {
                spentTime += spend * 1 / 1000d;
            }
        }
        #endregion
        
        /// <summary>
        /// Pausing closes the socket and clears the dispatcher cache, so resuming starts a fresh
        /// connection with no cached state.
        /// </summary>
        private void OnApplicationPause(bool pauseStatus)
        {
            if (pauseStatus)
            {
                system.ws.WebSocketWrapper.Disconnect();
                system.ws.WsDispatcher.ClearCache();
            }
            else
            {
                system.ws.WebSocketWrapper.StartConnect();
            }
        }
    }
}
