using Debug = UnityEngine.Debug;

namespace system
{
    /// <summary>
    /// Starts push notifications once per run. The push ids themselves are read by
    /// R.AttachRequestParams when the player registers.
    /// </summary>
    public static class OneSignalWrapper
    {
        private static bool _inited;

        public static void Init()
        {
            if (_inited)
            {
                return;
            }

            _inited = true;
            var state = OneSignal.GetPermissionSubscriptionState();
            Debug.Log("OneSignal: subscribed " + state.subscriptionStatus.subscribed);
        }
    }
}
