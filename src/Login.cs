using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Facebook.Unity;
using LitJson;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class Login : MonoBehaviour
{
    public UILabel lbVersion;

    public UILabel lbID;
    public GameObject idObj;
    public UIButton btnID;

    public UILabel lbNickname;
    public GameObject nicknameObj;
    
    public UIButton btnNickname;
    
    public GameObject objTestLogin;
    public GameObject objTestVersionLogo;
    public UIButton btnConnect_IP1;
    public UIButton btnConnect_IP2;

    public UIButton btnGoogleLogin;
    public UIButton btnFBLogin;

    string ipAddress = "203.0.113.3";

    private void Awake()
    {
        if (cSingleton<GlobalManager>.instance.isTestMode)
        {
            objTestLogin.SetActive(true);
            objTestVersionLogo.SetActive(true);

            EventDelegate.Add(btnConnect_IP1.onClick, delegate
            {
                cSingleton<ClientPeer>.instance.Connect("203.0.113.2");
            });

            EventDelegate.Add(btnConnect_IP2.onClick, delegate
            {
                cSingleton<ClientPeer>.instance.Connect("203.0.113.3");
            });
        }
        else
        {
            objTestLogin.SetActive(false);
            objTestVersionLogo.SetActive(false);
            ipAddress = "203.0.113.10";
        }

        string version = string.Format("Version : {0:0.0}", cSingleton<GlobalManager>.instance.dVersion);
        lbVersion.text = version;
       
        if (cSingleton<GlobalManager>.instance.isDisconnected) //게임중 연결이끊어지면 로그인씬도 연결끊김 팝업이 나오게 
        {
            CommonPopup disconnectPopup = cSingleton<GlobalManager>.instance.CreatePopup(cameraTrans);
            disconnectPopup.Init(CommonPopup.PopupType.OneButton, "연결 끊김", cSingleton<GlobalManager>.instance.strDisconnected,
            delegate
            {
                cSingleton<ClientPeer>.instance.Disconnect();
                QuitCommon();
            });
        }

        cSingleton<GlobalManager>.instance.GlobalManagerReset();

        cSingleton<GlobalManager>.instance.sceneCameraTrans = cameraTrans;
        //리시브 해줄 메세지 리스트를 전부초기화

        cSingleton<ClientPeer>.instance.ClearReceiveNotification();
        //로그인에 필요한 리시브 리스트를 저장
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(OperationCode.Login, OnReceiveLoginResponse);
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(OperationCode.UserInfo, OnReceiveUserInfoResponse);
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(OperationCode.NicknameRegi, OnReceiveNickNameResponse);
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(OperationCode.StoreInfo, OnReceiveStoreInfo);
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(OperationCode.GameEventInfo, OnReceiveGameEventInfo);
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(OperationCode.AttendInfo, ReceiveAttendInfo);
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(EventCode.SavedJackpot, OnReceiveJackpot);
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(EventCode.SavedJackpot2, OnReceiveJackpot2);
        //서버 연결
        cSingleton<ClientPeer>.instance.Connect(ipAddress);
        //버튼 클릭 맵핑
        Mapping();
    }

    public WWW www;
    private IEnumerator DownLoadURLTexture(string picURL)
    {
         www = new WWW(picURL); //내 프로필사진
        yield return www;

        cSingleton<GlobalManager>.instance.user.urlTexture2D = www.texture;
        isProfilePhotoDown = true;
        Debug.Log("프로필 사진 다운 성공");
        SceneChange();
    }

    void OnReceiveJackpot(string message)
    {
        cSingleton<ReceiveManager>.instance.SetReceiveAction(()=> {
            cSingleton<GlobalManager>.instance.jackpot = Convert.ToInt64(message);
        });
    }

    void OnReceiveJackpot2(string message)
    {
        cSingleton<ReceiveManager>.instance.SetReceiveAction(() =>
        {
            cSingleton<GlobalManager>.instance.jackpot2 = Convert.ToInt64(message);
        });
    }

    private void Mapping()
    {
        EventDelegate.Add(btnID.onClick, RequestLogin);
        EventDelegate.Add(btnNickname.onClick, RequestNickname);

        EventDelegate.Add(btnGoogleLogin.onClick, cSingleton<GooglePlayServiceManager>.instance.OnClickSignIn);
        EventDelegate.Add(btnFBLogin.onClick, cSingleton<FaceBookManager>.instance.OnClickFBLogin);
    }

    private void RequestLogin()
    {
        LoginRequest request = new LoginRequest
        {
            idType = IdType.GENERAL,
            generalId = lbID.text,
            authCode = string.Empty,
            accessToken = string.Empty,
            version = cSingleton<GlobalManager>.instance.dVersion,
        };
        Debug.Log("version : " + request.version);

        Dictionary<byte, object> parameters = LoginRequestParameters.GetParameters(request);
        cSingleton<ClientPeer>.instance.SendOperation(OperationCode.Login, parameters);
        cSingleton<GlobalManager>.instance.CreateLoading(cameraTrans);
    }

    private void RequestUserInfo()
    {
        UserInfoRequest request = new UserInfoRequest
        {
            userId = cSingleton<GlobalManager>.instance.user.userId,
        };

        Dictionary<byte, object> parameters = UserInfoRequestParameters.GetParameters(request);
        cSingleton<ClientPeer>.instance.SendOperation(OperationCode.UserInfo, parameters);
        cSingleton<GlobalManager>.instance.CreateLoading(cameraTrans);
    }

    private void OnReceiveUserInfoResponse(Dictionary<byte, object> parameters)
    {
        UserInfoResponse response = UserInfoResponseParameters.GetResponse(parameters);
        Debug.Log(response.ToString());
        
        cSingleton<ReceiveManager>.instance.SetReceiveAction(() =>
        {
            switch (response.result)
            {
                case OperationResult.SUCCESS:
                    cSingleton<GlobalManager>.instance.SetUserInfo(response);
                    isSetUserInfo = true;
                    SceneChange();
                    Debug.Log("내 정보 받기 성공");
                    break;
                case OperationResult.FAIL:
                    RequestUserInfo();
                    Debug.Log("내 정보 받기 실패");
                    break;
            }
        });
    }

    private void OnReceiveLoginResponse(Dictionary<byte, object> parameters)
    {
        LoginResponse response = LoginResponseParameters.GetResponse(parameters);
        Debug.Log(response.ToString());

        cSingleton<ReceiveManager>.instance.SetReceiveAction(() =>
        {
            cSingleton<GlobalManager>.instance.OffLoading();

            switch (response.result)
            {
                case OperationResult.SUCCESS:
                    cSingleton<GlobalManager>.instance.SetLoginInfo(response);
                    StartCoroutine(DownLoadURLTexture(response.picURL)); //프로필 사진 받아오게씀
                    RequestUserInfo();
                    RequestStoreInfo();
                    RequestGameEventInfo();
                    RequestAttendInfo();
                    Debug.Log("로그인응답");
                    break;
                case OperationResult.FAIL:
                    loginFailPopup(response.message, response.unblockTime, response.serverMessage);   
                    Debug.Log(response.serverMessage);
                    break;
                case OperationResult.FIRST_LOGIN:
                    cSingleton<GlobalManager>.instance.SetLoginInfo(response);
                    StartCoroutine(DownLoadURLTexture(response.picURL)); //프로필 사진 받아오게씀
                    btnGoogleLogin.gameObject.SetActive(false);
                    btnFBLogin.gameObject.SetActive(false);
                    NicknameInputActive();
                    cSingleton<GlobalManager>.instance.OffLoading();
                    Debug.Log("처음 로그인 응답");
                    break;
            }
        });
    }

    private void loginFailPopup(ErrorMessage message, DateTime datetime, string servermessage) //로그인 실패 팝업 
    {
        var cultureInfo = new System.Globalization.CultureInfo("ko-kr");
        string convertTime = string.Empty;

        switch (message)
        {
            case ErrorMessage.AUTH_FAILED:
                CommonPopup authFailedPopup = cSingleton<GlobalManager>.instance.CreatePopup(cameraTrans);
                authFailedPopup.Init(CommonPopup.PopupType.OneButton, "인증실패", "로그인 인증에 실패하였습니다.\n게임을 재실행해 주세요.", () => QuitCommon());
                break;
            case ErrorMessage.WRONG_ID:
                CommonPopup wrongIdPopup = cSingleton<GlobalManager>.instance.CreatePopup(cameraTrans);
                wrongIdPopup.Init(CommonPopup.PopupType.OneButton, "잘못된 아이디", "잘못된 아이디로 로그인하였습니다.", () => LoginSceneLogout());
                break;
            case ErrorMessage.BLOCKED_SERVER:
                CommonPopup blockedServerPopup = cSingleton<GlobalManager>.instance.CreatePopup(cameraTrans);
                blockedServerPopup.Init(CommonPopup.PopupType.OneButton, "서버 점검", servermessage, () => QuitCommon());
                break;
            case ErrorMessage.BLOCKED_USER:
                convertTime = datetime.ToString(cultureInfo);
                CommonPopup blockedUserPopup = cSingleton<GlobalManager>.instance.CreatePopup(cameraTrans);
                blockedUserPopup.Init(CommonPopup.PopupType.OneButton, "차단된 아이디", "차단된 계정입니다.\n해제시간:" + convertTime, () => QuitCommon());
                break;
            case ErrorMessage.LOSSGOLD_IS_OVER:
                convertTime = datetime.ToString(cultureInfo);
                CommonPopup lossGoldOverPopup = cSingleton<GlobalManager>.instance.CreatePopup(cameraTrans);
                lossGoldOverPopup.Init(CommonPopup.PopupType.OneButton, "일일골드손실 초과", "일일 손실 골드가 초과하여 24시간 동안 로그인할 수 없습니다.\n해제시간:" + convertTime, () => QuitCommon());
                break;
            case ErrorMessage.LOW_VERSION:
                CommonPopup lowVersionPopup = cSingleton<GlobalManager>.instance.CreatePopup(cameraTrans);
                lowVersionPopup.Init(CommonPopup.PopupType.OneButton, "버전 낮음", "게임 버전이 낮아 다운로드 페이지로 이동합니다.\n간혈적으로 마켓에 등록된 버전이 맞지않는경우 \n직접 새로고침을해야 합니다.", () => SixSutdaURL()); 
                break;
        }
    }

    void SixSutdaURL()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.Selvevan.SixSutda");
        QuitCommon();
    }

    void LoginSceneLogout() //잘못된 아이디로 로그인하였을 경우
    {
        if (cSingleton<GlobalManager>.instance.user.LoginType == IdType.GOOGLE)
        {
            cSingleton<GooglePlayServiceManager>.instance.SignOut();
        }
        else if (cSingleton<GlobalManager>.instance.user.LoginType == IdType.FACEBOOK)
        {
            cSingleton<FaceBookManager>.instance.LoginSceneFacebookLogOut();
        }
    }

    private void RequestNickname()
    {
        NicknameRegisterRequest request = new NicknameRegisterRequest
        {
            userId = cSingleton<GlobalManager>.instance.user.userId,
            nickname = lbNickname.text,
        };

        Dictionary<byte, object> parameters = NicknameRegisterRequestParameters.GetParameters(request);
        cSingleton<ClientPeer>.instance.SendOperation(OperationCode.NicknameRegi, parameters);
        cSingleton<GlobalManager>.instance.CreateLoading(cameraTrans);
    }

    private void OnReceiveNickNameResponse(Dictionary<byte, object> parameters)
    {
        NicknameRegisterResponse response = NicknameRegisterResponseParameters.GetResponse(parameters);
        Debug.Log(response.ToString());

        cSingleton<ReceiveManager>.instance.SetReceiveAction(() =>
        {
            cSingleton<GlobalManager>.instance.OffLoading();
           
            switch (response.result)
            {
                case OperationResult.SUCCESS:
                    RequestUserInfo();
                    RequestStoreInfo();
                    RequestGameEventInfo();
                    RequestAttendInfo();

                    nicknameObj.SetActive(false);
                    Debug.Log("닉네임 변경 응답");

                    StopCoroutine(coroutine);

                    break;
                case OperationResult.FAIL:
                    switch (response.message)
                    {
                        case ErrorMessage.WRONG_NICKNAME:
                            CommonPopup wrongNicknamePopup = cSingleton<GlobalManager>.instance.CreatePopup(cameraTrans);
                            wrongNicknamePopup.Init(CommonPopup.PopupType.OneButton, "잘못된 형식", "영문, 한글 이나 숫자포함(2~12자).", null);
                            break;
                        case ErrorMessage.ALREADY_EXISTS:
                            CommonPopup duplicateNicknamePopup = cSingleton<GlobalManager>.instance.CreatePopup(cameraTrans);
                            duplicateNicknamePopup.Init(CommonPopup.PopupType.OneButton, "중복된 닉네임", "중복된 닉네임 입니다.", null);
                            break;
                    }
                    break;
            }
        });
    }

    private void NicknameInputActive()
    {
        idObj.SetActive(false);
        nicknameObj.SetActive(true);

        coroutine = StartCoroutine(CoInputNicknameCheck());
    }
    public Coroutine coroutine;

    IEnumerator CoInputNicknameCheck()
    {
        while (true)
        {
            string strNick = lbNickname.text;
            strNick = strNick.Replace("\r", string.Empty);
            strNick = strNick.Replace("\n", string.Empty);

            lbNickname.text = strNick;
            yield return null;
        }
    }

    private void RequestStoreInfo()
    {
        StoreInfoRequest request = new StoreInfoRequest
        {
            userId = cSingleton<GlobalManager>.instance.user.userId,
        };

        Dictionary<byte, object> parameters = StoreInfoRequestParameters.GetParameters(request);
        cSingleton<ClientPeer>.instance.SendOperation(OperationCode.StoreInfo, parameters);
    }

    private void OnReceiveStoreInfo(Dictionary<byte, object> parameters)
    {
        StoreInfoResponse response = StoreInfoResponseParameters.GetResponse(parameters);
        Debug.Log(response.ToString());

        cSingleton<ReceiveManager>.instance.SetReceiveAction(() =>
        {
            switch (response.result)
            {
                case OperationResult.SUCCESS:
                    cSingleton<GlobalManager>.instance.SetStoreInfo(response.itemArray);
                    isSetItemList = true;
                    Debug.Log("상점 리스트 저장 성공");
                    SceneChange();
                    break;
                case OperationResult.FAIL:
                    RequestStoreInfo();
                    Debug.Log("상점 리스트 저장 실패");
                    break;
            }
        });
    }

    private void RequestGameEventInfo()
    {
        GameEventInfoRequest request = new GameEventInfoRequest
        {
            userId = cSingleton<GlobalManager>.instance.user.userId,
        };

        Dictionary<byte, object> parameters = GameEventInfoRequestParameters.GetParameters(request);
        cSingleton<ClientPeer>.instance.SendOperation(OperationCode.GameEventInfo, parameters);
    }

    private void OnReceiveGameEventInfo(Dictionary<byte, object> parameters)
    {
        GameEventInfoResponse response = GameEventInfoResponseParameters.GetResponse(parameters);
        Debug.Log(response.ToString());

        cSingleton<ReceiveManager>.instance.SetReceiveAction(() =>
        {
            switch (response.result)
            {
                case OperationResult.SUCCESS:
                    cSingleton<GlobalManager>.instance.SetEventInfoList(response.infoList);
                    isSetGameEventInfo = true;
                    SceneChange();
                    Debug.Log("이벤트 정보 등록 성공");
                    break;
                case OperationResult.FAIL:
                    RequestGameEventInfo();
                    Debug.Log("이벤트 정보 등록 실패");
                    break;
            }
        });
    }

    public Transform cameraTrans;

    public bool isSetGameEventInfo;
    public bool isSetItemList;
    public bool isSetAttendInfo;
    public bool isSetUserInfo;
    public bool isProfilePhotoDown;

    private void SceneChange()
    {
        if (isSetGameEventInfo && isSetItemList && isSetAttendInfo && isSetUserInfo && isProfilePhotoDown)
        {
            cSingleton<GlobalManager>.instance.OffLoading();
            SceneManager.LoadScene("Lobby");
        }
    }

    private void RequestAttendInfo()
    {
        AttendInfoRequest request = new AttendInfoRequest
        {
            userId = cSingleton<GlobalManager>.instance.user.userId,
        };

        Dictionary<byte, object> parameters = AttendInfoRequestParameters.GetParameters(request);
        cSingleton<ClientPeer>.instance.SendOperation(OperationCode.AttendInfo, parameters);
    }

    private void ReceiveAttendInfo(Dictionary<byte, object> parameters)
    {
        AttendInfoResponse response = AttendInfoResponseParameters.GetResponse(parameters);
        Debug.Log(response.ToString());

        cSingleton<ReceiveManager>.instance.SetReceiveAction(() =>
        {
            switch (response.result)
            {
                case OperationResult.SUCCESS:
                    cSingleton<GlobalManager>.instance.attendInfo = response;
                    isSetAttendInfo = true;
                    SceneChange();
                    Debug.Log("출석 정보 받기 성공");
                    break;
                case OperationResult.FAIL:
                    RequestAttendInfo();
                    Debug.Log("출석 정보 받기 실패");
                    break;
            }
        });
    }

    GameObject objEscapePopup;

    private void InspectConnet()
    {
        if (cSingleton<GlobalManager>.instance.Isconnect == false || cSingleton<GlobalManager>.instance.isNetworkOk == false)
        {
            if (cSingleton<GlobalManager>.instance.isGameExitOn == false)
            {
                cSingleton<GlobalManager>.instance.isGameExitOn = true;
                cSingleton<GlobalManager>.instance.Isconnect = true;
                CommonPopup disconnectPopup = cSingleton<GlobalManager>.instance.CreatePopup(cameraTrans);
                disconnectPopup.Init(CommonPopup.PopupType.OneButton, "연결 끊김", "서버와의 연결이 끊어졌습니다.\n네트워크 상태를 확인해주세요.", () => QuitCommon());
            }
        }
    }

    void QuitCommon()
    {
#if UNITY_ANDROID
        Application.Quit();
#endif
    }

    void Update()
    {
        InspectConnet();

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (objEscapePopup == null)
            {
                EscapePopup popup = cSingleton<GlobalManager>.instance.CreateEscapePopup(cameraTrans);
                objEscapePopup = popup.gameObject;
                popup.EscapePopupInit();           
            }
        }
    }
}
