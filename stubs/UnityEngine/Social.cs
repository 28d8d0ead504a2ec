// Stands in for UnityEngine.Social and UnityEngine.SocialPlatforms. Social.Active is the platform a
// sign-in plug-in installs; with none installed, sign-in fails, as on a device with no account.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        static ISocialPlatform active;

        public static ISocialPlatform Active
        {
            get { return active ?? NoPlatform.Instance; }
            set { active = value; }
        }

        public static ILocalUser localUser
        {
            get { return Active.localUser; }
        }

        class NoPlatform : ISocialPlatform, ILocalUser
        {
            public static readonly NoPlatform Instance = new NoPlatform();

            public ILocalUser localUser
            {
                get { return this; }
            }

            public void Authenticate(Action<bool> callback)
            {
                callback(false);
            }
        }
    }
}
