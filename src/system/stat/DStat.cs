using System.Collections.Generic;
using state;
using system.stat.events;

namespace system.stat
{
    public static class DStat
    {
        /// <summary>
        /// Sends the event to every sink it is written for: analytics, Facebook, Unity and custom.
        /// </summary>
        public static void TouchEvent(BasicEvent statEvent)
        {
            var yandex = statEvent as IYandexStatEvent;
            if (yandex != null) yandex.TouchYandex();

            var facebook = statEvent as IFacebookStatEvent;
            if (facebook != null) facebook.TouchFacebook();

            var unity = statEvent as IUnityStatEvent;
            if (unity != null) unity.TouchUnity();

            var custom = statEvent as ICustomStatEvent;
            if (custom != null) custom.TouchUnity();
        }

        /// <summary>
        /// The analytics user profile. Changes are collected and sent together by FlushProfileChanges,
        /// once watching has started (at auth, registration or state load).
        /// </summary>
        public static class Profile
        {
            private static bool _watching;
            private static readonly Dictionary<string, int> _changes = new Dictionary<string, int>();

            public static void StartWatching()
            {
                _watching = true;
            }

            public static void ChangeProfileValues(string field, int value)
            {
                _changes[field] = value;
            }

            public static void FlushProfileChanges()
            {
                if (!_watching || _changes.Count == 0) return;

                var updates = new List<YandexAppMetricaUserProfileUpdate>();
                foreach (var change in _changes)
                {
                    updates.Add(YandexAppMetricaAttribute.CustomNumber(change.Key).WithValue(change.Value));
                }
                _changes.Clear();

                var profile = new YandexAppMetricaUserProfile();
                profile.ApplyFromArray(updates);
                AppMetrica.Instance.ReportUserProfile(profile);
            }
        }

        public static class Misc
        {
            /// <summary>
            /// The profile field that holds a resource: gems (2), gold (3), the player's level (6, the
            /// same "userLevel" that registration sets).
            /// </summary>
            public static string GetFieldFromResourceId(int resourceId)
            {
                switch (resourceId)
                {
                    case PermanentId.IdGem: return "gems";
                    case PermanentId.IdGold: return "gold";
                    case PermanentId.IdPlayerLevel: return "userLevel";
                    default: return "resource_" + resourceId;
                }
            }
        }
    }
}
