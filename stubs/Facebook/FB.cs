// Stand-in for the Facebook SDK for Unity (Facebook.Unity): a sign-in stand-in. With the setting
// SIGNIN_ACCOUNT (environment) set, log-in succeeds for that account and the access token is made from
// it; unset, log-in fails, as on a device with no account.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string RawResult { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    /// <summary>
    /// Has no AccessToken member, unlike the SDK's ILoginResult.
    /// </summary>
    public interface ILoginResult : IResult
    {
    }

    public interface IAccessTokenRefreshResult : IResult
    {
    }

    class Result : ILoginResult, IAccessTokenRefreshResult
    {
        public string RawResult { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; }
    }

    public static class FB
    {
        public static bool IsLoggedIn { get; private set; }

        /// <summary>
        /// Calls onInitComplete at once and ignores onHideUnity and authResponse, unlike the SDK,
        /// which first sets up with the app ID from its settings.
        /// </summary>
        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        /// <summary>
        /// Permissions are ignored and no log-in dialog opens, unlike the SDK.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            IsLoggedIn = !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("SIGNIN_ACCOUNT"));
            if (callback != null)
            {
                callback(MakeResult());
            }
        }

        public static void LogOut()
        {
            IsLoggedIn = false;
        }

        static Result MakeResult()
        {
            Result result = new Result { RawResult = string.Empty, ResultDictionary = new Dictionary<string, object>() };
            if (IsLoggedIn)
            {
                string token = "fb-token-" + Environment.GetEnvironmentVariable("SIGNIN_ACCOUNT");
                result.ResultDictionary["access_token"] = token;
                result.RawResult = "{\"access_token\":\"" + token + "\"}";
            }
            return result;
        }

        public static class Mobile
        {
            public static void RefreshCurrentAccessToken(FacebookDelegate<IAccessTokenRefreshResult> callback = null)
            {
                if (callback != null)
                {
                    callback(MakeResult());
                }
            }
        }
    }
}
