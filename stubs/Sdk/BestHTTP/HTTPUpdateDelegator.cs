// Stand-in for the HTTP SDK's per-frame hook (BestHTTP.HTTPUpdateDelegator): a script on a hidden object, made when a
// WebSocket opens, whose Update calls HTTPManager.OnUpdate so queued socket events are raised on the main thread.
using UnityEngine;

namespace BestHTTP
{
    public class HTTPUpdateDelegator : MonoBehaviour
    {
        private static HTTPUpdateDelegator _instance;

        internal static void CheckInstance()
        {
            if (_instance != null) return;
            var go = new GameObject("HTTP Update Delegator");
            DontDestroyOnLoad(go);
            _instance = go.AddComponent<HTTPUpdateDelegator>();
        }

        private void Update()
        {
            HTTPManager.OnUpdate();
        }
    }
}
