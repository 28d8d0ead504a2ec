/*
 * Handles Google Play Games sign-in and forwards a server auth code to the game's server as a
 * Login operation. Init configures and activates the Play Games platform, which routes
 * Social.localUser.Authenticate in OnClickSignIn through Play Games, so Init has to run first. A
 * successful sign-in asks for a new server auth code and sends it with the app version. A failed
 * sign-in goes through SignOut, whose coroutine removes the loading overlay and, once signed out
 * on the Login scene, shows a retry popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;

public class GooglePlayServiceManager : cSingleton<GooglePlayServiceManager>
{
    public Text stateText;

    Action<bool> signInCallback;

    public Transform cameraTrans;

    /// <summary>
    /// 구글서비스 초기화
    /// </summary>
    public void Init()
    {
        // Requests an ID token, a server auth code and the email and profile scopes. The
        // configuration must be passed to InitializeInstance before Activate is called.
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration
            .Builder()
            .RequestIdToken()
            .RequestServerAuthCode(false)//오프라인으로 로그인이 가능하도록 한다.
            .AddOauthScope("email")
            .AddOauthScope("profile")
            .Build();

        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;
        // Activate the Google Play Games platform
        PlayGamesPlatform.Activate();
        Debug.Log("GooglePlayServiceManager Init Call");

    }

    /// <summary>
    /// 로그인 버튼 onClick용
    /// </summary>
    public void OnClickSignIn()
    {
        // The loading overlay is removed only on failure, in LoginSceneSignOutGoogle; on success
        // it stays up until something else closes it.
        GlobalManager.instance.CreateLoading();
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                // Passing true requests re-authentication before the new server auth code is
                // issued. The code is handed to the callback as auth.
                PlayGamesPlatform.Instance.GetAnotherServerAuthCode(true, (string auth) =>
                {
                    string authCode = string.Empty;
                    LoginRequest request = new LoginRequest();

                    authCode = auth;

                    // The email is stored on the local user before the Login operation is sent, so
                    // it does not depend on the server's reply.
                    GlobalManager.instance.user.UserEmail = PlayGamesPlatform.Instance.GetUserEmail();
                    request.idType = IdType.GOOGLE;
                    GlobalManager.instance.user.LoginType = request.idType;
                    request.authCode = authCode;
                    request.version = GlobalManager.instance.dVersion;
                    Dictionary<byte, object> packet = LoginRequestParameters.GetParameters(request);
                    ClientPeer.instance.SendOperation(OperationCode.Login, packet);

                    Debug.Log("구글 로그인 성공");

                    Debug.Log("auth code received");
                });
            }
            else
            {
                Debug.Log("구글 로그인 실패");
                SignOut();
            }
        });
    }

    /// <summary>
    /// 로그아웃
    /// </summary>
    public void SignOut()
    {
        // Sign-out is attempted only on an authenticated session, but the checking coroutine
        // starts either way. That means any call to SignOut on the Login scene ends with the
        // failure popup.
        if (PlayGamesPlatform.Instance.IsAuthenticated())
        {
            PlayGamesPlatform.Instance.SignOut();
        }
        StartCoroutine(LoginSceneSignOutGoogle());
    }

    /// <summary>
    ///  로그아웃이 되었는지 확인
    /// </summary>
    /// <returns></returns>
    IEnumerator LoginSceneSignOutGoogle()
    {
        // This runs before the first yield, so the overlay closes in the same frame that SignOut
        // is called.
        GlobalManager.instance.OffLoading();
        while (true)
        {
            if (!PlayGamesPlatform.Instance.IsAuthenticated())
            {
                Debug.Log("로그아웃됨");

                if (SceneManager.GetActiveScene().buildIndex == SceneManager.GetSceneByName("Login").buildIndex)
                {
                    CommonPopup popup = GlobalManager.instance.CreatePopup(cSingleton<GooglePlayServiceManager>.instance.cameraTrans);
                    popup.Init(CommonPopup.PopupType.OneButton, "로그인 실패", "구글 로그인에 실패하였습니다.\n다시 로그인 해주세요. \n문제가 지속되면 게임을 재실행해 주시길 바랍니다.", null);
                }

                break;
            }
            // Waits one frame between checks of the authentication state.
            yield return null;
        }
    }
}
