/*
 * Opens Facebook share dialogs for game events and records what the player did. Each Posting
 * method picks a share page by its pId parameter and calls CommonShare, which appends the user id
 * and language to the link, shows the dialog, and sends stat events when the dialog is shown and
 * for its outcome. Feed posts a fixed feed share and only logs the post id.
 */
using System;
using api;
using Facebook.Unity;
using state;
using UnityEngine;

namespace system.fb
{
    public static class Share
    {
        private static void Feed()
        {
            FB.FeedShare(string.Empty,
                new Uri("http://test.game.example/og/test-og.html"),
                "Test Title",
                "Test caption",
                "Test Description",
                new Uri("https://piratebay.ltd/wp-content/uploads/2017/02/pirate-bay-back.jpg"),
                string.Empty, result => Debug.Log("FeedShare.Complete|" + result.PostId));
        }

        public static void CommonShare(string fromWindow)
        {
            // The public overload shares the same page as Posting.MissionWin.
            CommonShare(fromWindow, "https://share.game.example/?pId=1");
        }

        private static void CommonShare(string fromWindow,string url)
        {
            system.stat.StatEvents.Social.ShareFbShow(fromWindow);
            // The base link must already contain a query string, since these parameters are joined
            // with '&'; for example, pId=1 becomes pId=1&u=<UserId>&lang=<language>.
            url += "&u=" + storage.LocalStorage.UserId + "&lang="+storage.LocalStorage.Language.Get();
            Debug.Log("Url: " + url);
            FB.ShareLink(new Uri(url),
                "Hm",
                "hmmmm",
                new Uri("http://cdn.game.example/fb_post.png"), result =>
                {
                    // An error and a cancel are both recorded as cancelled; success is recorded
                    // only when RawResult is non-empty, and a result that matches none of these
                    // records nothing.
                    if (!string.IsNullOrEmpty(result.Error))
                    {
                        system.stat.StatEvents.Social.ShareFbCancelled(fromWindow);
                    }
                    else if (result.Cancelled)
                    {
                        system.stat.StatEvents.Social.ShareFbCancelled(fromWindow);
                    }
                    else if (!string.IsNullOrEmpty(result.RawResult))
                    {
                        system.stat.StatEvents.Social.ShareFbSuccess(fromWindow);
                    }
                });
        }

        /// <summary>
        /// Each method only chooses the pId of the shared page; the window name is passed through
        /// for the stat events.
        /// </summary>
        public static class Posting
        {
            public static void MissionWin(string windowName)
            {
                CommonShare(windowName, "https://share.game.example/?pId=1");
            }

            public static void QuestComplete(string windowName)
            {
                CommonShare(windowName, "https://share.game.example/?pId=3");
            }

            public static void CollectionUpgraded(string windowName)
            {
                CommonShare(windowName, "https://share.game.example/?pId=4");
            }

            public static void HeroMastery(string windowName)
            {
                CommonShare(windowName, "https://share.game.example/?pId=6");
            }
            
            public static void HeroLevel(string windowName)
            {
                CommonShare(windowName, "https://share.game.example/?pId=8");
            }
            
            public static void TeamLevel(string windowName)
            {
                CommonShare(windowName, "https://share.game.example/?pId=8");
            }
        }
    }
}
