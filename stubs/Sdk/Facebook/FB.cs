// Stand-in for the social SDK's entry point (Facebook.Unity.FB): no network. Init calls back at once; the user is
// signed out (IsLoggedIn false) and login, share and graph calls answer cancelled, unless a test sets
// NextLoginToken (the next login succeeds with that token) or NextShareSucceeds (the next share succeeds).
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public static class FB
    {
        /// <summary>Set only by tests: the next login succeeds with this access token (then cleared).</summary>
        public static string NextLoginToken;

        /// <summary>Set only by tests: the next share succeeds (then cleared).</summary>
        public static bool NextShareSucceeds;

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get; private set; }

        public static void Init(Action onInitComplete = null)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            var result = new Result();
            if (string.IsNullOrEmpty(NextLoginToken))
            {
                result.Cancelled = true;
            }
            else
            {
                IsLoggedIn = true;
                result.AccessToken = new AccessToken(NextLoginToken);
                result.RawResult = "{\"access_token\":\"" + NextLoginToken + "\"}";
                NextLoginToken = null;
            }
            callback?.Invoke(result);
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, IDictionary<string, string> formData)
        {
            callback?.Invoke(new Result { Cancelled = true });
        }

        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL,
            FacebookDelegate<IShareResult> callback)
        {
            callback?.Invoke(ShareResult());
        }

        public static void FeedShare(string toId, Uri link, string linkName, string linkCaption, string linkDescription,
            Uri picture, string mediaSource, FacebookDelegate<IShareResult> callback)
        {
            callback?.Invoke(ShareResult());
        }

        private static Result ShareResult()
        {
            if (!NextShareSucceeds)
            {
                return new Result { Cancelled = true };
            }
            NextShareSucceeds = false;
            return new Result { PostId = "post-1", RawResult = "{\"postId\":\"post-1\"}" };
        }
    }
}
