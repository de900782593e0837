// Stand-in for UnityEngine.SocialPlatforms: the platform and local-user interfaces and a local platform that never signs in unless a test sets it.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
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

        public void Authenticate(Action<bool> callback)
        {
            authenticated = SignInSucceeds;
            callback?.Invoke(authenticated);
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
