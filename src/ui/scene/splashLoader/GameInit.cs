/*
 * Singleton that runs the startup load and holds its progress and error state. Instantiate must be
 * called before Instance is used. Run starts the indexer, the user init and the time sync in
 * parallel, then calls Complete. Any step can report an error, and only the first error type is
 * kept. CheckHalt, called by the loading steps, stops every coroutine on the owner and completes
 * early once an error exists. Complete invokes the stored callback at most once.
 */
using System;
using System.Collections;
using system.ws;
using api;
using system;
using system.init;
using system.localization;
using system.storage;
using utils.lang;
using UiR = api.R;
using Debug = UnityEngine.Debug;

namespace ui.scene.splashLoader
{
    public class GameInit
    {
        public enum ErrorStateType
        {
            None,
            Network,
            UpdateRequired, // Требуется обновление
            Maintence, // Ведутся техработы
            SomethingWentWrong,
        }

        /// <summary>
        /// The owner is kept so that HaltLoading can stop its coroutines.
        /// </summary>
        private readonly CoroutineHelper _cHelper;
        private readonly UnityEngine.MonoBehaviour _owner;
        public ErrorStateType ErrorState;
        public readonly ProgressLoader Progress;
        private static GameInit _instance;

        /// <summary>
        /// Replaced, not added to, by GameScene; the empty default does nothing.
        /// </summary>
        public Action<ProgressPartType, ProgressPartType> OnStateChanged = delegate(ProgressPartType to, ProgressPartType from)
        {
        };

        private GameInit(UnityEngine.MonoBehaviour owner)
        {
            _owner = owner;
            _cHelper = new CoroutineHelper(owner);
            Progress = new ProgressLoader();
        }

        public bool InitCompleted { get; private set; }
        public bool HasErrors => ErrorState != ErrorStateType.None;
        private Action _completeCallback = () => { };

        /// <summary>
        /// Throws "Not inited" until Instantiate has run.
        /// </summary>
        public static GameInit Instance => _instance ?? throw new Exception("Not inited");

        public static void Instantiate(UnityEngine.MonoBehaviour owner)
        {
            _instance = new GameInit(owner);
        }

        /// <summary>
        /// The callback is stored before the parallel work starts, because a halt in the middle of
        /// loading calls Complete, and Complete needs it.
        /// </summary>
        public IEnumerator Run(Action completeAction)
        {
            _completeCallback = completeAction;

            yield return _cHelper.Parallel(
                Indexer.ProcessIndexer(new[] {"common", "hello"}, _cHelper),
                Loader.UserInit(_cHelper),
                system.TimeSync.SyncTime()
            );


            Complete();
        }

        /// <summary>
        /// Errors reported after completion are ignored, and the first type wins: Network followed
        /// by SomethingWentWrong leaves Network.
        /// </summary>
        public void Error(ErrorStateType type)
        {
            Debug.LogWarning("Error ");
            if (InitCompleted) return;
            if (ErrorState == ErrorStateType.None)
            {
                ErrorState = type;
            }
        }

        /// <summary>
        /// Starts from the generic title and "something went wrong" text. Network and Maintence
        /// replace only the text; UpdateRequired replaces both.
        /// </summary>
        public Pair<L, L> ErrorMessages
        {
            get
            {
                var msg = new Pair<L, L>(L.Wnd.Title.Error, L.Error.Msg.Something_went_wrong);
                switch (ErrorState)
                {
                    case ErrorStateType.None:
                        break;
                    case ErrorStateType.SomethingWentWrong:
                        break;
                    case ErrorStateType.Network:
                        msg.Second = L.Error.Msg.Network;
                        break;
                    case ErrorStateType.UpdateRequired:
                        msg.First = L.Wnd.Title.Update.Required;
                        msg.Second = L.Error.Msg.Update.Required;
                        break;
                    case ErrorStateType.Maintence:
                        msg.Second = L.Error.Msg.Maintence;
                        break;
                }
                return msg;
            }
        }


        public void CheckHalt()
        {
            Debug.Log("CheckHalt: " + HasErrors);
            if (HasErrors)
            {
                HaltLoading();
            }
        }

        private void Complete()
        {
            if (InitCompleted) return;
            InitCompleted = true;
            _completeCallback();
        }

        /// <summary>
        /// StopAllCoroutines on the GameScene owner also stops Run and GameScene's Init, so
        /// Complete is called directly to still deliver the callback.
        /// </summary>
        private void HaltLoading()
        {
            _owner.StopAllCoroutines();
            Complete();
        }
    }
}
