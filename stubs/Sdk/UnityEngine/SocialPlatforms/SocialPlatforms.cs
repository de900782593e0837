// Stand-in for UnityEngine.SocialPlatforms: the platform and local-user interfaces and a local platform that never signs in unless a test sets it.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        void Authenticate(Action<bool, string> callback);
        bool authenticated { get; }
        bool underage { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
    }

    public class LocalUser : ILocalUser
    {
        /// <summary>What Authenticate answers; false (signed out) unless a test sets it.</summary>
        public bool SignInSucceeds;

        public bool authenticated { get; set; }
        public bool underage { get { return false; } }
        public string userName { get; set; } = "";
        public string id { get; set; } = "";

        public void Authenticate(Action<bool> callback)
        {
            authenticated = SignInSucceeds;
            callback?.Invoke(authenticated);
        }

        public void Authenticate(Action<bool, string> callback)
        {
            authenticated = SignInSucceeds;
            callback?.Invoke(authenticated, authenticated ? null : "signed out");
        }
    }

    public class LocalSocialPlatform : ISocialPlatform
    {
        private readonly LocalUser _user = new LocalUser();

        public ILocalUser localUser
        {
            get { return _user; }
        }
    }
}
