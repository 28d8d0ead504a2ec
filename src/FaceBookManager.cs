/*
 * Drives Facebook login for the game's own server. It initializes the SDK, requests read
 * permissions, refreshes the access token and sends that token in a Login operation through
 * ClientPeer. A failed refresh leads to a sign-out. A coroutine then polls every frame until the
 * SDK reports logged out and, on the Login scene, shows a retry popup. Init has to run before
 * OnClickFBLogin, because the login call needs an initialized SDK.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;
using UnityEngine.SceneManagement;

public class FaceBookManager : cSingleton<FaceBookManager>
{

    public Transform cameraTrans;

    /// <summary>
    /// Holds the token read from the last refresh response. It stays empty until a refresh returns
    /// a non-empty raw result.
    /// </summary>
    public string accescode = string.Empty;

    /// <summary>
    /// 페이스북 초기화
    /// </summary>
    public void Init()
    {
        FB.Init(null, null, null);
        Debug.Log("FaceBookManager Init Call");
    }

    /// <summary>
    /// 페이스북 로그인  Permisson 설명 https://developers.facebook.com/docs/facebook-login/permissions/v3.2?locale=ko_KR
    /// </summary>
    public void OnClickFBLogin()
    {
        var perms = new List<string>() { "public_profile", "email" };
        FB.LogInWithReadPermissions(perms, HandleResult);
    }

    /// <summary>
    /// 로그인 핸들 리절트
    /// </summary>
    /// <param name="result"></param>
    void HandleResult(IResult result)
    {
        // The login result itself is not inspected here. Success or failure is decided only by the
        // refresh response handled in ReflesHandleResult.
        FB.Mobile.RefreshCurrentAccessToken(ReflesHandleResult);
    }

    /// <summary>
    /// 로그인 핸들 리절트 리플레쉬
    /// </summary>
    /// <param name="result"></param>
    void ReflesHandleResult(IResult result)
    {
        // A non-empty raw result counts as success and is read for its access_token entry.
        // Anything else goes to the sign-out path.
        if (!string.IsNullOrEmpty(result.RawResult))
        {
            accescode = result.ResultDictionary["access_token"] as string;
            LoginRequest request = new LoginRequest();
            request.idType = IdType.FACEBOOK;
            GlobalManager.instance.user.LoginType = request.idType;
            request.accessToken = accescode;
            request.version = GlobalManager.instance.dVersion;
            Dictionary<byte, object> packet = LoginRequestParameters.GetParameters(request);
            ClientPeer.instance.SendOperation(OperationCode.Login, packet);

            Debug.Log("로그인 성공");
            Debug.Log("accescode received");

            GlobalManager.instance.CreateLoading();
        }
        else
        {
            LoginSceneFacebookLogOut();

            Debug.Log("로그인 실패");
        }
    }

    /// <summary>
    /// 로그인 씬용 페이스북 로그아웃
    /// </summary>
    public void LoginSceneFacebookLogOut()
    {
        if (FB.IsLoggedIn)
        {
            FB.LogOut();
        }

        // The coroutine starts even when no session was open, so the failure popup still appears
        // in that case.
        StartCoroutine(LoginSceneSignOutFacebook());
    }

    IEnumerator LoginSceneSignOutFacebook()
    {
        while (true)
        {
            if (!FB.IsLoggedIn)
            {
                Debug.Log("로그아웃됨");

                // The popup is shown only when the active scene's build index matches that of the
                // scene named Login.
                if (SceneManager.GetActiveScene().buildIndex == SceneManager.GetSceneByName("Login").buildIndex)
                {
                    CommonPopup popup = GlobalManager.instance.CreatePopup(cameraTrans);
                    popup.Init(CommonPopup.PopupType.OneButton, "로그인 실패", "페이스북 로그인에 실패하였습니다.\n다시 로그인 해주세요. \n문제가 지속되면 게임을 재실행해 주시길 바랍니다.", null);
                }
                break;
            }
            // Polls once per frame. The loop ends only after the SDK reports no logged-in user.
            yield return null;
        }
    }
}
