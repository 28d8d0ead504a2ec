// Stand-in for the Google Play Games plug-in (GooglePlayGames, GooglePlayGames.BasicApi): a sign-in
// stand-in. With the setting SIGNIN_ACCOUNT (environment) set, Authenticate signs in that account and the
// server auth code and e-mail are made from it; unset, sign-in fails, as on a device with no account.
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform instance = new PlayGamesPlatform();

        bool authenticated;

        public static PlayGamesPlatform Instance
        {
            get { return instance; }
        }

        public static bool DebugLogEnabled { get; set; }

        public ILocalUser localUser
        {
            get { return new LocalUser(this); }
        }

        /// <summary>
        /// The configuration is ignored here, while the plug-in keeps it for the client it builds.
        /// </summary>
        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = instance;
            return instance;
        }

        static string Account
        {
            get { return Environment.GetEnvironmentVariable("SIGNIN_ACCOUNT"); }
        }

        public bool IsAuthenticated()
        {
            return authenticated;
        }

        public void SignOut()
        {
            authenticated = false;
        }

        public void GetAnotherServerAuthCode(bool reAuthenticateIfNeeded, Action<string> callback)
        {
            callback(authenticated ? "gpg-auth-" + Account : null);
        }

        public string GetUserEmail()
        {
            return authenticated ? Account + "@example.com" : null;
        }

        class LocalUser : ILocalUser
        {
            PlayGamesPlatform platform;

            public LocalUser(PlayGamesPlatform platform)
            {
                this.platform = platform;
            }

            public void Authenticate(Action<bool> callback)
            {
                platform.authenticated = !string.IsNullOrEmpty(Account);
                callback(platform.authenticated);
            }
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        /// <summary>
        /// These setters drop their options and Build returns an empty configuration, unlike the
        /// plug-in's builder, which records them.
        /// </summary>
        public class Builder
        {
            public Builder RequestIdToken()
            {
                return this;
            }

            public Builder RequestServerAuthCode(bool forceRefresh)
            {
                return this;
            }

            public Builder AddOauthScope(string scope)
            {
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}
