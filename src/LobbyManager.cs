/*
 * Runs the lobby scene: it shows the player's gold, diamonds, talismans, profile and jackpots,
 * lists the rooms the player can join, and hands each server reply to the matching handler. Awake
 * clears the ClientPeer handler list, registers one handler per operation or event code, and then
 * calls Init, which wires the buttons and sends the first user-info request. Every handler parses
 * its reply on arrival but defers all UI and state changes to an action given to
 * ReceiveManager.SetReceiveAction. Most state lives on the GlobalManager singleton (user,
 * gameMode, roomKind, jackpots, shop items), and these methods both read and change it. Update
 * checks the connection every frame and opens the escape popup when Escape is pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 로비 매니저입니다.
/// <remarks> 첫 시작 화면입니다. </remarks>
/// </summary>
public class LobbyManager : MonoBehaviour
{
    #region 변수
    /// <summary>
    /// 상점 아이템의 종류를 타입으로 관리하기 위한 열거형 변수
    /// </summary>
    public enum ItemTabType
    {
        /// <summary>
        /// Values are implicit: none is 0, cash 1, gold 2, item 3 and end 4. Shop.OpenShopTab
        /// receives one of these. In this file only cash, gold and item are passed, one from each
        /// top-bar button set up in Init.
        /// </summary>
        none = 0,
        cash,
        gold,
        item,
        end
    }
    #region UIWidget
    /// <summary>
    /// 로비에서 공용 화면 구성을 위한 UI를 모아놓은 구조체입니다.
    /// </summary>
    [System.Serializable]
    public class UIWidget
    {
        /// <summary>
        /// 로비 상단에서 표시되는 골드 라벨
        /// </summary>
        public UILabel gold;
        /// <summary>
        /// 로비 상단에 표시되는 골드 버튼, 골드 창으로 이동할 수 있습니다.
        /// </summary>
        public UIButton btnGold;
        /// <summary>
        /// 로비 상단에서 표시되는 다이아 라벨
        /// </summary>
        public UILabel cash;
        /// <summary>
        /// 로비 상단에 표시되는 다이아 버튼, 다이아 창으로 이동할 수 있습니다.
        /// </summary>
        public UIButton btnCash;
        /// <summary>
        /// 로비 상단에서 표시되는 부적 라벨
        /// </summary>
        public UILabel talisman;
        /// <summary>
        /// 로비 상단에 표시되는 부적 버튼, 부적 창으로 이동할 수 있습니다.
        /// </summary>
        public UIButton btnCharm;

        /// <summary>
        /// 로비에서 골드라벨의 수치를 변경합니다.
        /// </summary>
        /// <param name="count">가져온 골드 정보</param>
        public void GoldUpdate(long count)
        {
            // Adds the " 골드" suffix after the three-unit money text. RefreshGoldCash builds the
            // same string, so a format change here has to be made there too.
            gold.text = Utility.GetThreeUnitMoneyString(count) + " 골드";
        }
        /// <summary>
        /// 로비에서 다이아 라벨의 수치를 변경합니다.
        /// </summary>
        /// <param name="count">가져온 다이아 정보</param>
        public void CashUpdate(long count)
        {
            // Only the number is shown, with no unit suffix, unlike the gold label.
            cash.text = Utility.GetLongToString(count);
        }
        /// <summary>
        /// 로비에서 부적 라벨의 수치를 변경합니다.
        /// </summary>
        /// <param name="count">가져온 부적 정보</param>
        public void CharmUpdate(int count)
        {
            // Puts "x " in front of the count, so a talisman count of 3 shows as "x 3"-style text
            // once formatted by Utility.GetIntToString.
            talisman.text = "x " + Utility.GetIntToString(count);
        }
        /// <summary>
        /// 로비에서 골드,다이아  라벨의 수치를 변경합니다.
        /// </summary>
        public void RefreshGoldCash()
        {
            // Reads the global user directly instead of taking a parameter, so it shows whatever
            // the gold and dia values on the singleton are at the moment of the call.
            gold.text = Utility.GetThreeUnitMoneyString(cSingleton<GlobalManager>.instance.user.gold) + " 골드";
            cash.text = Utility.GetLongToString(cSingleton<GlobalManager>.instance.user.dia);
        }
    }
    /// <summary>
    ///     로비에서 UIWidget UI를 변수들을 모아놓은 변수입니다.
    /// </summary>
    public UIWidget uiWidget;
    #endregion
    #region Profile
    /// <summary>
    ///     로비에서 상단프로필에 있는 표시되는 변수들을 구조체로 만들어놓은 변수입니다.
    ///     닉네임, 전적 ,프로필 버튼, 영웅프로필에 쓰이는 변수를 가지고 있는 구조체입니다.
    /// </summary>
    [System.Serializable]
    public class Profile
    {
        /// <summary>
        ///     로비에서 상단프로필에 있는 표시되는 프로필 버튼
        /// </summary>
        public UIButton btnProfile;
        /// <summary>
        ///     로비에서 상단프로필에 있는 표시되는 닉네임
        /// </summary>
        public UILabel name;
        /// <summary>
        ///     로비에서 상단프로필에 있는 표시되는 전적
        /// </summary>
        public UILabel entirely;
        /// <summary>
        ///     로비에서 상단프로필에 있는 표시되는 이미지
        /// </summary>
        public UITexture picture;
        /// <summary>
        ///     로비에서 상단프로필에 있는 스프라이트
        /// </summary>
        public UISprite spPicture;

        /// <summary>
        ///     로비에서 전적 수치를 조정합니다.
        /// </summary>
        /// <param name="strname">, battleCount,winCount 닉네임,전적,승수 </param>
        public void SetProfile(string strname, int battleCount, int winCount)
        {
            // battleCount is worked out by the caller as wins plus defeats. For 7 wins and 3
            // defeats the label becomes "10전 7승".
            name.text = strname;
            entirely.text = battleCount.ToString() + "전 " + winCount.ToString() + "승";
        }
        /// <summary>
        ///     로비에서 닉네임 라벨의 수치를 변경합니다.
        /// </summary>
        /// <param name="strname">라벨에 넣을 닉네임</param>
        public void SetName(string strname)
        {
            name.text = strname;
        }
        /// <summary>
        ///     로비에서 전적라벨의 수치를 변경합니다.
        /// </summary>
        /// <param name="battleCount">전적</param>
        /// <param name="winCount">승수</param>
        public void SetEntirely(int battleCount, int winCount)
        {
            // Uses the same "N전 M승" format as SetProfile. Keep the two in step if the format
            // changes.
            entirely.text = battleCount.ToString() + "전 " + winCount.ToString() + "승";
        }
        /// <summary>
        ///     로비에서 닉네임 전적을 초기화했을때 실행합니다. 
        /// </summary>
        public void ScoreReset()
        {
            // Clears the win and defeat counts on the global user itself, not only on the label,
            // so later profile refreshes also show zero.
            cSingleton<GlobalManager>.instance.user.winCnt = 0;
            cSingleton<GlobalManager>.instance.user.defeatcnt = 0;
            // Both counts were just set to 0, so the sum is 0 and the label reads "0전 0승".
            SetEntirely(cSingleton<GlobalManager>.instance.user.winCnt + cSingleton<GlobalManager>.instance.user.defeatcnt, cSingleton<GlobalManager>.instance.user.winCnt);
        }


    }
    /// <summary>
    /// 로비에 있는 프로필 UI변수 를 모아놓은 변수입니다.
    /// </summary>
    public Profile profile;
    #endregion
    #region Jackpot
    /// <summary>
    ///     로비에서 잭팟 라벨과 같은 UI를 한번에 처리하기 위해 구조체로 만든 변수입니다.
    /// </summary>
    [System.Serializable]
    public class Jackpot
    {
        /// <summary>
        ///     로비에서 표시되는 잭팟 금액 텍스트
        /// </summary>
        public UILabel jackpot_1;
        /// <summary>
        ///     로비에서 표시되는 잭팟2 금액 텍스트
        /// </summary>
        public UILabel jackpot_2;
        /// <summary>
        ///     로비에서 표시되는 잭팟1~2 금액텍스트를 구조체에서 관리하고 있습니다.
        /// </summary>
        public void JackpotUpdate()
        {
            // Both labels come from the values stored on GlobalManager. The jackpot event handlers
            // must write the new value there before calling this method.
            jackpot_1.text = Utility.GetLongToString(cSingleton<GlobalManager>.instance.jackpot);
            jackpot_2.text = Utility.GetLongToString(cSingleton<GlobalManager>.instance.jackpot2);
        }
    }
    /// <summary>
    /// 로비에서 잭팟 관련 UI 변수를 모아놓은 변수입니다.
    /// </summary>
    public Jackpot jackpot;
    #endregion
    /// <summary>
    /// 로비에서 옵션 UI 버튼 변수
    /// </summary>
    public UIButton btnOption;
    #region stage
    /// <summary>
    /// 로비에서 스테이지정보가 들어있는 부모 오브젝트
    /// </summary>
    public GameObject stageRoomGrid;
    /// <summary>
    /// 로비에서 스테이지정보를 받아오는 변수
    /// </summary>
    public Stage[] btnsStageRoom;
    /// <summary>
    /// The clipped panel that holds the normal-mode room list. RoomShownAccordingToUserGold moves
    /// it and its clip offset so the most expensive room the player can afford comes into view.
    /// </summary>
    public UIPanel panelStage;

    /// <summary>
    /// The room grid and room list for GODORI mode. Init fills the array from the grid's children,
    /// and SetGameMode shows either this grid or stageRoomGrid, never both.
    /// </summary>
    public GameObject stageRoomGrid_Godori;
    public Stage[] btnsStageRoom_Godori;
    #endregion
    #region GameMode
    /// <summary>
    /// 로비에서 기록 UI 버튼 변수
    /// </summary>
    public UIButton btnRecord;
    /// <summary>
    /// 로비에서 랭킹 UI 버튼 변수
    /// </summary>
    public UIButton btnRanking;
    /// <summary>
    /// 로비에서나 전체공지 우편함 UI 버튼 변수
    /// </summary>
    public UIButton btnPost;
    /// <summary>
    /// 로비에서 선물함 UI 버튼 변수
    /// </summary>
    public UIButton btnGift;
    /// <summary>
    /// 로비에서 상점UI 버튼 변수
    /// </summary>
    public UIButton btnShop;
    /// <summary>
    /// 로비에서 미니게임 UI 버튼 변수 (미사용)
    /// </summary>
    public UIButton btnMiniGame;
    /// <summary>
    /// 로비에서 광풍고도리/다른 스테이지를 불러오는 UI 버튼 변수
    /// </summary>
    public UIButton btnModeGodori;
    /// <summary>
    /// 로비에서 일반고도리/다른 스테이지를 불러오는 UI 버튼 변수
    /// </summary>
    public UIButton btnModeThree;
    #endregion
    #region Center Bar
    /// <summary>
    /// 로비에서 스테이지의 정보와 입장금액을 보여주는 변수
    /// </summary>
    public UIPanel panelScroll;
    /// <summary>
    /// 로비에서 가운데 바 UI 변수
    /// </summary>
    public GameObject centerBar;
    #endregion
    /// <summary>
    /// 로비에서 상점의 모든 것을 가지고있는 상점 매니저를 받아오는 변수
    /// </summary>
    public Shop shop;
    /// <summary>
    /// 로비에서 전체공지 UI 변수
    /// </summary>
    public WebViewScript webViewScript;

    #region Camera
    /// <summary>
    ///  로비에서 UI에서 떠들어다니는 알람이나 공지를 출력해주는 트랜스폼 변수
    /// </summary>
    public Transform cameraTrans;
    #endregion
    #region Attendance
    /// <summary>
    /// 로비에서 출첵을 담당하는 UI 구성 변수
    /// </summary>
    public Attendance attendance;
    #endregion
    #region Event
    /// <summary>
    /// 로비에서 이벤트 배너 UI들을 펼치면 나타남
    /// </summary>
    public Transform eventPopupPanelTrans;
    /// <summary>
    /// 로비에서 하단 배너 UI 변(이벤트 배너 관리)
    /// </summary>
    public BannerController bannerController;
    #region EventPopup
    /// <summary>
    /// 로비에서 이벤트 팝업 UI를 리스트로 관리
    /// </summary>
    public List<GameObject> eventPopupList = new List<GameObject>();
    #endregion
    #endregion
    #region Profile Setting
    /// <summary>
    /// 로비에서 프로필 버튼을 누르면 닉네임 변경 사진 변경 등을 할 수 있는 UI 변수
    /// </summary>
    public ProfileSetting profileSetting;
    #endregion
    #region ActiveZero
    /// <summary>
    /// 로비에서 프로필 UI 오브젝트
    /// </summary>
    public GameObject objProfile;
    /// <summary>
    /// 로비에서 골드 UI 오브젝트
    /// </summary>
    public GameObject objGold;
    /// <summary>
    /// 로비에서 다이아 UI 오브젝트
    /// </summary>
    public GameObject objDia;
    /// <summary>
    /// 로비에서 옵션  UI 오브젝트
    /// </summary>
    public GameObject objOption;
    /// <summary>
    /// 로비에서 최상단 UI 오브젝트
    /// </summary>
    public GameObject objTopBg;
    /// <summary>
    /// 로비에서 최상단 제외한 모든 UI 오브젝트
    /// </summary>
    public GameObject[] objWindow;
    /// <summary>
    /// 로비에서 로딩화면 UI 오브젝트
    /// </summary>
    public GameObject objLoading;
    /// <summary>
    /// 로비에서 강아지 매니저 UI 오브젝트
    /// </summary>
    public DorrilioManager dorrilioManager;
    #endregion
    /// <summary>
    /// Holds the escape popup that is currently open. Update only creates a new one while this
    /// reads as null.
    /// </summary>
    private GameObject objEscapePopup;
    #endregion
    #region 알린 정보
    /// <summary>
    /// 이벤트 명 리시브 - 이벤트 관리자
    /// </summary>
        private void Awake()
    {
        // The loading overlay is shown first. It is hidden only when a user-info request succeeds,
        // so it stays up until that happens.
        objLoading.SetActive(true);

        // The clear is called before any registration below, so the handlers this scene adds
        // cannot be among those it removes.
        cSingleton<ClientPeer>.instance.ClearReceiveNotification();
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(EventCode.DisconnectedMessage, OnReceiveDisconnectedMessage);
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(EventCode.NoticeMessage, OnReceiveNoticeMessage);

        // This handler has to be registered before Init runs, because Init sends the user-info
        // request whose reply it handles.
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(OperationCode.UserInfo, OnReceiveUserInfoResponse);
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(OperationCode.JoinRoom, OnReceiveJoinRoomResponse);

        //구매 여부 체크 응답
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(OperationCode.AllowIAP, OnReceiveAllowIAP);
        //구매 요청 결과 응답
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(OperationCode.BuyIAP, OnReceiveBuyIAP);
        //본인 인증 확인 결과 응답
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(OperationCode.PersonalAuth, OnReceivePersonalAuth);

        // Handles purchases paid with diamonds. Real-money purchases use the AllowIAP and BuyIAP
        // handlers registered above.
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(OperationCode.BuyItem, OnReceiveBuyItem);

        // The lobby registers the attendance reply here, and the Attendance component it
        // initialises in Init is set up with a reference back to this manager.
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(OperationCode.AttendCheck, OnReceiveAttendCheck);

        // The next three codes are the replies to requests sent from the profile-setting UI. Their
        // handlers refresh the lobby's own labels and the shared user data.
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(OperationCode.NicknameChange, OnReceiveNicknameChange);
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(OperationCode.UserSettingChange, OnReceiveUserSettingChange);
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(OperationCode.ScoreReset, OnReceiveScoreReset);
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(OperationCode.FreeCharge, OnReceiveFreeCharge);

        // The two jackpot events each carry the new amount as a string. Each is converted to a
        // long inside its deferred action.
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(EventCode.SavedJackpot, OnReceiveJackpot);
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(EventCode.SavedJackpot2, OnReceiveJackpot2);

        //모든 초기화
        Init();
        //로비 BGM 시작
        cSingleton<SoundManager>.instance.LobbyBGMPlay();

        //인게임 이벤트 리스트 초기화
        cSingleton<GlobalManager>.instance.inGameEventDict.Clear();
    }
    #endregion
    /// <summary>
    /// 로비에서 입장금액이 업데이트 될 때 사용
    /// </summary>
    public void GoldUpdate()
    {
        // Updates the top label and then asks every Stage in both room lists to refresh, so all
        // room buttons track the new gold value as well.
        uiWidget.GoldUpdate(cSingleton<GlobalManager>.instance.user.gold);
        // Both room arrays are walked even though only one grid is visible. The hidden mode's
        // buttons are therefore already current when the player switches modes.
        for (int i = 0; i < btnsStageRoom.Length; ++i)
        {
            btnsStageRoom[i].StageUpdate();
        }
        for (int i = 0; i < btnsStageRoom_Godori.Length; ++i)
        {
            btnsStageRoom_Godori[i].StageUpdate();
        }
    }
    /// <summary>
    /// 1번 잭팟 받는 곳 - 이벤트 관리자
    /// </summary>
    /// <param name="message">이벤트 숫자</param>
    private void OnReceiveJackpot(string message)
    {
        // The string is only converted when the queued action runs. Convert.ToInt64 throws a
        // FormatException if the message is not a whole number.
        cSingleton<ReceiveManager>.instance.SetReceiveAction(() =>
        {
            // The value is stored on GlobalManager before JackpotUpdate runs, because
            // JackpotUpdate reads both jackpots from there rather than from the message.
            cSingleton<GlobalManager>.instance.jackpot = Convert.ToInt64(message);
            jackpot.JackpotUpdate();
        });
    }
    /// <summary>
    /// 2번 잭팟 받는 곳 - 이벤트 관리자
    /// </summary>
    /// <param name="message">이벤트 숫자</param>
    private void OnReceiveJackpot2(string message)
    {
        cSingleton<ReceiveManager>.instance.SetReceiveAction(() =>
        {
            // Same flow as OnReceiveJackpot, but for the second jackpot. JackpotUpdate redraws
            // both labels each time.
            cSingleton<GlobalManager>.instance.jackpot2 = Convert.ToInt64(message);
            jackpot.JackpotUpdate();
        });
    }
    /// <summary>
    /// 골드 무료 충전
    /// </summary>
    private void RequestFreeCharge()
    {
        // Only the user id is sent. The server reply carries the new gold total, and
        // OnReceiveFreeCharge applies it.
        FreeChargeRequest request = new FreeChargeRequest()
        {
            userId = cSingleton<GlobalManager>.instance.user.userId,

        };

        Dictionary<byte, object> parameters = FreeChargeRequestParameters.GetParameters(request);
        cSingleton<ClientPeer>.instance.SendOperation(OperationCode.FreeCharge, parameters);
    }
    /// <summary>
    /// 골드 무료 충전 응답
    /// </summary>
    /// <param name="parameters">userId,loginType,message,result, freeChargeCnt,gold</param>
    private void OnReceiveFreeCharge(Dictionary<byte, object> parameters)
    {
        // The reply is parsed and logged at once. Everything that touches the UI or the user state
        // is done later, inside the queued action.
        FreeChargeResponse response = FreeChargeResponseParameters.GetResponse(parameters);
        Debug.Log(response.ToString());

        cSingleton<ReceiveManager>.instance.SetReceiveAction(() =>
        {
            switch (response.result)
            {
                // Results other than SUCCESS and FAIL match no case, so they do nothing.
                case OperationResult.SUCCESS:
                    // The local counter is decremented instead of being read from the reply.
                    // Starting from 3, the popup then reports "남은 지급 횟수 : 2회".
                    cSingleton<GlobalManager>.instance.user.freeChargeCnt--;
                    // Gold is replaced with the server's total rather than increased, and
                    // GoldUpdate then redraws the label and every room button.
                    cSingleton<GlobalManager>.instance.user.gold = response.gold;
                    GoldUpdate();
                    Debug.Log("골드 무료 지급 성공");
                    CommonPopup commonPopup = cSingleton<GlobalManager>.instance.CreatePopup(cameraTrans);
                    commonPopup.Init(CommonPopup.PopupType.OneButton, "골드 무료 지급", string.Format("골드가 무료로 지급되었습니다.\n남은 지급 횟수 : {0}회", cSingleton<GlobalManager>.instance.user.freeChargeCnt), null);
                    break;
                // A failed charge is only logged. The player sees no popup.
                case OperationResult.FAIL:
                    Debug.Log("골드 무료 지급 실패");
                    break;
            }
        });
    }
    /// <summary>
    /// 로비 초기화 
    /// </summary>
        private void Init()
    {
        //이벤트 추가
        EventDelegate.Add(btnShop.onClick, delegate ()
        {
            // Opening the shop hides the profile setting panel, the profile, the option button and
            // the top background. TopWidgetAllActive is what shows them again.
            cSingleton<SoundManager>.instance.Buttoneffectpaly();
            profileSetting.gameObject.SetActive(false);
            objProfile.SetActive(false);
            objOption.SetActive(false);
            objTopBg.SetActive(false);
        });
        // This handler only hides the option button and the top background. UserInfoUIUpdate adds
        // a second handler to the same button that opens the profile setting panel.
        EventDelegate.Add(profile.btnProfile.onClick, delegate ()
        {
            cSingleton<SoundManager>.instance.Buttoneffectpaly();
            objOption.SetActive(false);
            objTopBg.SetActive(false);
        });
        EventDelegate.Add(btnPost.onClick, delegate ()
        {
            cSingleton<SoundManager>.instance.Buttoneffectpaly();
            objOption.SetActive(false);
            objProfile.SetActive(false);
            objTopBg.SetActive(false);
        });

        EventDelegate.Add(btnGift.onClick, delegate ()
        {

            cSingleton<SoundManager>.instance.Buttoneffectpaly();
            objOption.SetActive(false);
            objProfile.SetActive(false);
            objTopBg.SetActive(false);
        });
        // If a grid is assigned, its Stage children replace any array set in the inspector.
        // Otherwise the inspector array is kept as it is.
        if (stageRoomGrid)
        {
            btnsStageRoom = stageRoomGrid.GetComponentsInChildren<Stage>();
        }
        if (stageRoomGrid_Godori)
        {
            btnsStageRoom_Godori = stageRoomGrid_Godori.GetComponentsInChildren<Stage>();
        }

        //고도리 모드/3매 모드 전환
        EventDelegate.Add(btnModeGodori.onClick, () =>
        {
            // After switching mode, the room player counts are requested again so the counts match
            // the grid now on screen.
            SetGameMode(GameMode.GODORI);
            dorrilioManager.RequestRoomPlayerCnt();
        });
        EventDelegate.Add(btnModeThree.onClick, () =>
        {
            SetGameMode(GameMode.NONE);
            dorrilioManager.RequestRoomPlayerCnt();
        });
        // Applies the mode remembered on GlobalManager, so a player coming back from a game sees
        // the same grid they left.
        SetGameMode(cSingleton<GlobalManager>.instance.gameMode);

        //방 입장 버튼 이벤트 초기화
        for (int i = 0; i < btnsStageRoom.Length; ++i)
        {
            // Each Stage gets this manager, which it needs to call RequestJoinRoom and to be
            // refreshed by GoldUpdate.
            btnsStageRoom[i].Init(this);
        }
        for (int i = 0; i < btnsStageRoom_Godori.Length; ++i)
        {
            btnsStageRoom_Godori[i].Init(this);
        }

        // Starts the endless coroutine that keeps the center bar lined up with the scroll panel.
        // It stops only when this component is disabled or destroyed.
        StartCoroutine(CoCenterBarScrollFollow());

        // The three currency buttons all follow the same order. They call DorrilioPanel, then run
        // every handler on the shop button, including the hide handler above and shop.Open added
        // further down, and only then choose the tab, so the tab is selected on an already opened
        // shop.
        EventDelegate.Add(uiWidget.btnGold.onClick, delegate ()
        {
            dorrilioManager.DorrilioPanel();
            EventDelegate.Execute(btnShop.onClick);
            shop.OpenShopTab(ItemTabType.gold);

        });
        EventDelegate.Add(uiWidget.btnCash.onClick, delegate ()
        {
            dorrilioManager.DorrilioPanel();
            EventDelegate.Execute(btnShop.onClick);
            shop.OpenShopTab(ItemTabType.cash);
        });
        EventDelegate.Add(uiWidget.btnCharm.onClick, delegate ()
        {
            dorrilioManager.DorrilioPanel();
            EventDelegate.Execute(btnShop.onClick);
            shop.OpenShopTab(ItemTabType.item);
        });

        //로비로 돌아올 시 현재 접속중인 방 카인드를 기본 값인 연습방으로 설정
        cSingleton<GlobalManager>.instance.roomKind = RoomKind.PRACTICE;

        shop.Init(this);
        // Added after the hide handler, so a shop click first hides the top widgets and then opens
        // the shop. EventDelegate.Execute in the currency handlers looks this list up at click
        // time, so it includes this entry too.
        EventDelegate.Add(btnShop.onClick, shop.Open);
        // The camera transform is stored globally, most likely so that code outside this scene can
        // place popups under it.
        cSingleton<GlobalManager>.instance.sceneCameraTrans = cameraTrans;
        attendance.Init(this);

        //eventPopup Setting
        eventPopupList.Clear();
        // The event popup panel starts hidden and is shown only when EventPopupOpen or CreatePopup
        // actually adds a popup.
        eventPopupPanelTrans.gameObject.SetActive(false);

        // showEventPopup is set back to false further down in Init, so these popups are shown only
        // the first time the lobby loads after something sets the flag to true.
        if (cSingleton<GlobalManager>.instance.showEventPopup)
            EventPopupOpen();

        foreach (var item in cSingleton<GlobalManager>.instance.eventInfoList)
        {
            bannerController.Add(this, item);
        }

        // Banners are added for every event, but the controller is initialised only while its
        // GameObject is active.
        if (bannerController.gameObject.activeSelf)
        {
            bannerController.Init(this);
        }

        // Sends the first user-info request. Its reply hides the loading overlay and fills in all
        // the profile and currency labels.
        RequestUserInfo();
        // Shows the jackpot values already stored on GlobalManager, without waiting for the next
        // jackpot event.
        jackpot.JackpotUpdate();

        cSingleton<GlobalManager>.instance.showEventPopup = false;

        cSingleton<IAPManager>.instance.Init();
        
        //룸 입장 실패시 팝업 출력
        if (cSingleton<GlobalManager>.instance.isRequestRoomInfoFaile)
        {
            // The flag is cleared before the popup is built, so returning to the lobby again does
            // not show the same failure a second time.
            cSingleton<GlobalManager>.instance.isRequestRoomInfoFaile = false;
            CommonPopup popup = cSingleton<GlobalManager>.instance.CreatePopup(cameraTrans);
            string message = "입장에 실패하였습니다.\n다시 시도해 주세요.";
            popup.Init(CommonPopup.PopupType.OneButton, "입장 실패", message, null);
        }

        //로비에서는 방번호 초기화
        cSingleton<GlobalManager>.instance.user.roomId = 0;
    }

    /// <summary>
    /// 보유 골드에 따라 방 리스트 보이는 곳 회전 매직 넘버
    /// </summary>
    private void RoomShownAccordingToUserGold()
    {
        // Keeps the last room index whose normal-mode entry cost the player's gold covers. If gold
        // covers none, index stays 0 and the result is the same as for the first room.
        int index = 0;
        for (int i = 0; i < btnsStageRoom.Length; ++i)
        {
            // Only the normal room array and GameMode.NONE prices are checked here. The GODORI
            // list is never positioned by this method.
            if (cSingleton<GlobalManager>.instance.user.gold >= Utility.GetNeedRoomMoneyByRoomKind(btnsStageRoom[i].roomKind, GameMode.NONE))
            {
                index = i;
            }
        }
        Vector2 offset = panelStage.clipOffset;
        // Example with 6 rooms: an index of 0 or 1 uses the fixed left position, an index of 2 or
        // 3 centres that room, and an index of 4 or 5 uses the fixed right position.
        if (index <= 1)
        {
            // The panel's x position and its clip offset x are always set to opposite values, so
            // the contents slide while the clipping window stays where it is.
            panelStage.transform.localPosition = new Vector3(9f, -45, 0f);
            offset.x = -9;
            panelStage.clipOffset = offset;
        }
        else if (1 < index && index < btnsStageRoom.Length - 2)
        {
            // The distance between the panel and the chosen room's world position becomes the
            // panel's new local x, which brings that room to the panel origin.
            float posX = panelStage.transform.position.x - btnsStageRoom[index].transform.position.x;
            panelStage.transform.localPosition = new Vector3(posX, -45, 0f);
            offset.x = -posX;
            panelStage.clipOffset = offset;
        }
        else if (btnsStageRoom.Length - 2 <= index)
        {
            panelStage.transform.localPosition = new Vector3(-754f, -45f, 0f);
            offset.x = 754;
            panelStage.clipOffset = offset;
        }
    }
    /// <summary>
    /// 전역예약 리시브
    /// </summary>
    /// <param name="message"> 공지 정보</param>
    void OnReceiveNoticeMessage(string message)
    {
        // The notice text is passed to GlobalManager.CreateNotice as it is, under the lobby camera
        // transform.
        cSingleton<ReceiveManager>.instance.SetReceiveAction(() =>
        {
            cSingleton<GlobalManager>.instance.CreateNotice(cameraTrans, message);
        });
    }
    /// <summary>
    /// 로그인 끊기 리시브
    /// </summary>
    /// <param name="message">끊으라 명령</param>
    void OnReceiveDisconnectedMessage(string message)
    {
        // Only when the player confirms the popup does the client disconnect and then quit. Until
        // then the popup just sits on screen.
        string disconnectMessage = message;
        cSingleton<ReceiveManager>.instance.SetReceiveAction(() =>
        {
            CommonPopup popup = cSingleton<GlobalManager>.instance.CreatePopup(cameraTrans);
            popup.Init(CommonPopup.PopupType.OneButton, "연결 끊김", disconnectMessage, () =>
            {
                cSingleton<ClientPeer>.instance.Disconnect();
                QuitCommon();
            });
        });
    }
    /// <summary>
    /// 유저 정보 요청 
    /// </summary>
    private void RequestUserInfo()
    {
        // Only the user id is sent. The whole profile comes back in the reply.
        UserInfoRequest request = new UserInfoRequest()
        {
            userId = cSingleton<GlobalManager>.instance.user.userId,
        };

        Dictionary<byte, object> parameters = UserInfoRequestParameters.GetParameters(request);
        cSingleton<ClientPeer>.instance.SendOperation(OperationCode.UserInfo, parameters);
    }
    /// <summary>
    /// 유저정보 응답;
    /// </summary>
    /// <param name="parameters">유저 정보</param>
    private void OnReceiveUserInfoResponse(Dictionary<byte, object> parameters)
    {
        UserInfoResponse response = UserInfoResponseParameters.GetResponse(parameters);
        Debug.Log(response.ToString());

        cSingleton<ReceiveManager>.instance.SetReceiveAction(() =>
        {
            switch (response.result)
            {
                case OperationResult.SUCCESS:
                    // The reply is stored on GlobalManager before UserInfoUIUpdate runs, because
                    // every label it sets reads from the global user.
                    cSingleton<GlobalManager>.instance.SetUserInfo(response);
                    UserInfoUIUpdate();
                    objLoading.SetActive(false);
                    Debug.Log("LobbyScene 내 정보 다시 갱신");
                    break;
                case OperationResult.FAIL:
                    // On failure the request is sent again straight away, and the loading overlay
                    // stays visible until a later reply succeeds.
                    RequestUserInfo();
                    Debug.Log("LobbyScene 내 정보 받기 실패");
                    break;
            }
        });
    }
    /// <summary>
    /// 유저정보 들어오면 UI전체를 수정합니다.
    /// </summary>
    private void UserInfoUIUpdate()
    {
        // Besides the gold label, GoldUpdate refreshes all room buttons, so room prices are
        // re-checked against the new gold value.
        GoldUpdate();
        uiWidget.CashUpdate(cSingleton<GlobalManager>.instance.user.dia);
        uiWidget.CharmUpdate(cSingleton<GlobalManager>.instance.user.doubleTalismanCnt);
        profile.SetProfile(cSingleton<GlobalManager>.instance.user.nickname, cSingleton<GlobalManager>.instance.user.winCnt + cSingleton<GlobalManager>.instance.user.defeatcnt, cSingleton<GlobalManager>.instance.user.winCnt);

        //골드가 10000점보다 적은 경우 골드 자동 지급
        if (cSingleton<GlobalManager>.instance.user.gold < 10000 && cSingleton<GlobalManager>.instance.user.freeChargeCnt > 0)
        {
            RequestFreeCharge();
        }

        // This has to run after the user info is stored, because the room chosen for display
        // depends on the current gold.
        RoomShownAccordingToUserGold();

        profileSetting.Init(this);



        // The activeSelf check means a click while the panel is already open does nothing, so the
        // panel is only ever switched on.
        EventDelegate.Add(profile.btnProfile.onClick, delegate ()
        {
            if (!profileSetting.gameObject.activeSelf)
            {
                profileSetting.gameObject.SetActive(true);
            }
        });
        profile.SetProfile(cSingleton<GlobalManager>.instance.user.nickname, cSingleton<GlobalManager>.instance.user.winCnt + cSingleton<GlobalManager>.instance.user.defeatcnt, cSingleton<GlobalManager>.instance.user.winCnt);

        // Picks the portrait from the newly stored user info. It also refreshes the profile
        // setting panel's photo.
        ProfilePhotoChange();
    }
    /// <summary>
    /// 인원 이벤트 팝업 
    /// </summary>
    private void EventPopupOpen()
    {
        // The index only grows for popups that are actually created, so the created popups get
        // positions 0, 1, 2 and so on with no gaps.
        int index = 0;
        foreach (var info in cSingleton<GlobalManager>.instance.eventInfoList)
        {
            // PlayerPrefs.GetInt returns 0 for a key that was never saved, so an event is skipped
            // only when its kind name has been stored as 1.
            if (PlayerPrefs.GetInt(info.kind.ToString()) == 1)
                continue;


            eventPopupPanelTrans.gameObject.SetActive(true);
            EventPopup eventPopup = cSingleton<GlobalManager>.instance.CreateEventPopup(eventPopupPanelTrans, index);

            eventPopup.Init(this, info);
            eventPopupList.Add(eventPopup.gameObject);
            index++;
        }

        // Example: with 3 events of which 1 was dismissed, the two shown events take indexes 0 and
        // 1, this popup takes 2 and the termination popup takes 3.
        if (PlayerPrefs.GetInt("EVENT_100") != 1)
        {
            eventPopupPanelTrans.gameObject.SetActive(true);
            EventPopup event100 = cSingleton<GlobalManager>.instance.CreateEventPopup(eventPopupPanelTrans, index);
            event100.Init(this, "EVENT_100");
            eventPopupList.Add(event100.gameObject);
            index++;
        }

        // The Service_termination popup is added with no PlayerPrefs check. Because of this, every
        // call to EventPopupOpen leaves the panel active with at least one popup.
        eventPopupPanelTrans.gameObject.SetActive(true);
        EventPopup termination = cSingleton<GlobalManager>.instance.CreateEventPopup(eventPopupPanelTrans, index);
        termination.Init(this, "Service_termination");
        eventPopupList.Add(termination.gameObject);
        index++;
    }

    /// <summary>
    /// Adds a single popup at index 0 for one event, with no PlayerPrefs check, and records it in
    /// eventPopupList the same way EventPopupOpen does.
    /// </summary>
    public void CreatePopup(EventInfo info)
    {
        eventPopupPanelTrans.gameObject.SetActive(true);
        EventPopup eventPopup = cSingleton<GlobalManager>.instance.CreateEventPopup(eventPopupPanelTrans, 0);

        eventPopup.Init(this, info);
        eventPopupList.Add(eventPopup.gameObject);
    }

    /// <summary>
    /// 중앙바를 스크롤뷰 panel에 따라 이동하는곳 매직 넘버 
    /// </summary>
    /// <returns></returns>
    IEnumerator CoCenterBarScrollFollow()
    {
        // Runs once per frame until the coroutine is stopped. Example: a scroll clip offset x of
        // 120 puts the center bar at local x -120.
        while (true)
        {
            Vector3 pos = centerBar.transform.localPosition;
            pos.x = panelScroll.clipOffset.x;
            pos.x *= -1;
            centerBar.transform.localPosition = pos;
            yield return null;
        }
    }

    #region UI 변경 GameMode
    /// <summary>
    /// 로비 화면 방 스테이지 UI 표시
    /// </summary>
    /// <param name="mode">어떤 스테이지 모드를 표시할지 열거형</param>
    private void SetGameMode(GameMode mode)
    {
        // The mode is stored globally first. OnReceiveJoinRoomResponse later reads this value, not
        // the stage's own mode, to decide which scene to load.
        cSingleton<GlobalManager>.instance.gameMode = mode;

        UISprite godori = btnModeGodori.GetComponent<UISprite>();
        UISprite three = btnModeThree.GetComponent<UISprite>();

        // Both branches set the same sprite names either way. isChange only records whether the
        // mode actually changed, judged by the sprite that was showing before.
        bool isChange = false;
        if (mode == GameMode.GODORI)
        {
            if (godori.spriteName == "godori_2")
            {
                godori.spriteName = "godori_1";
                three.spriteName = "3_2";
                isChange = true;
            }
            else
            {
                godori.spriteName = "godori_1";
                three.spriteName = "3_2";
            }
            // stageRoomGrid is already a GameObject, so .gameObject returns the same object.
            stageRoomGrid.gameObject.SetActive(false);
            stageRoomGrid_Godori.gameObject.SetActive(true);
        }
        else
        {
            if (three.spriteName == "3_2")
            {
                three.spriteName = "3_1";
                godori.spriteName = "godori_2";
                isChange = true;
            }
            else
            {
                three.spriteName = "3_1";
                godori.spriteName = "godori_2";
            }
            stageRoomGrid.gameObject.SetActive(true);
            stageRoomGrid_Godori.gameObject.SetActive(false);
        }
        // Swaps the draw depths of the two buttons only on a real change. Example: godori depth 5
        // and three depth 6 become 6 and 5, and calling again with the same mode leaves them as
        // they are.
        if (isChange)
        {
            int depth = godori.depth;
            godori.depth = three.depth;
            three.depth = depth;
        }
        // NGUI's UIButton goes back to normalSprite after hover or press, so this keeps the new
        // sprite from being replaced by the old one.
        btnModeGodori.normalSprite = godori.spriteName;
        btnModeThree.normalSprite = three.spriteName;
    }
    #endregion

    #region 방 입장
    /// <summary>
    /// 방 입장 요구
    /// </summary>
    /// <param name="stage">입장할 스테이지</param>
    public void RequestJoinRoom(Stage stage)
    {
        // The price check uses the stage's own room kind and game mode. If gold is short, a popup
        // is shown and no request is sent.
        if (cSingleton<GlobalManager>.instance.user.gold < Utility.GetNeedRoomMoneyByRoomKind(stage.roomKind, stage.gameMode))
        {
            CommonPopup popup = cSingleton<GlobalManager>.instance.CreatePopup(cameraTrans);
            popup.Init(CommonPopup.PopupType.OneButton, "골드 부족", "입장에 필요한 골드가 부족합니다.", null);
            return;
        }

        JoinRoomRequest request = new JoinRoomRequest()
        {
            userId = cSingleton<GlobalManager>.instance.user.userId,
            kind = stage.roomKind,
            mode = stage.gameMode,
        };

        Dictionary<byte, object> parameters = JoinRoomRequestParameters.GetParameters(request);
        cSingleton<ClientPeer>.instance.SendOperation(OperationCode.JoinRoom, parameters);

        // The global room kind is set as soon as the request is sent, before any reply arrives.
        // Init sets it back to PRACTICE on the next lobby load.
        cSingleton<GlobalManager>.instance.roomKind = stage.roomKind;
    }

    /// <summary>
    /// 방 입장 응답
    /// </summary>
    /// <param name="parameters">방 종류</param>
    private void OnReceiveJoinRoomResponse(Dictionary<byte, object> parameters)
    {
        JoinRoomResponse response = JoinRoomResponseParameters.GetResponse(parameters);
        Debug.Log(response.ToString());

        cSingleton<ReceiveManager>.instance.SetReceiveAction(() =>
        {
            switch (response.result)
            {
                case OperationResult.SUCCESS:
                    // The room id is stored before the scene loads, and the next lobby Init resets
                    // it to 0.
                    cSingleton<GlobalManager>.instance.user.roomId = response.roomId;
                    Debug.Log("방번호 : " + response.roomId + "입장 성공");
                    Debug.Log("RoomKind : " + cSingleton<GlobalManager>.instance.roomKind);
                    // The scene is chosen from the global game mode set by SetGameMode, not from
                    // the mode in the join request.
                    if (cSingleton<GlobalManager>.instance.gameMode == GameMode.GODORI)
                    {
                        SceneManager.LoadScene("InGame_Godori");
                    }
                    else
                    {
                        SceneManager.LoadScene("InGame");
                    }
                    break;
                // A failed join only logs the server message here. The lobby shows no popup for
                // it.
                case OperationResult.FAIL:
                    Debug.Log(response.message);
                    break;
            }
        });
    }
    #endregion

    #region IAP

    #region 구매 가능 여부 및 본인 인증 정보
    /// <summary>
    /// 구매 가능 요청 응답
    /// </summary>
    /// <param name="parameters">구매요청을 했는지 확인할 패킷 </param>
    private void OnReceiveAllowIAP(Dictionary<byte, object> parameters)
    {
        AllowIAPResponse response = AllowIAPResponseParameters.GetResponse(parameters);
        Debug.Log(response.ToString());

        cSingleton<ReceiveManager>.instance.SetReceiveAction(() =>
        {
            switch (response.result)
            {
                case OperationResult.SUCCESS:
                    // The product id and item number come from GlobalManager, where they were
                    // stored before the allow check was requested. The completion callback passed
                    // here is empty.
                    cSingleton<IAPManager>.instance.BuyProductCash(cSingleton<GlobalManager>.instance.currentProductId, cSingleton<GlobalManager>.instance.currentItemNo,
                        () =>
                        {
                        });
                    break;
                case OperationResult.FAIL:
                    switch (response.message)
                    {
                        // When personal authentication is required, the web view opens with
                        // RequestPersonalAuth as its callback, so the auth request is sent to the
                        // server from that callback.
                        case ErrorMessage.MUST_BE_AUTH:
                            webViewScript.Init();
                            webViewScript.StartWebView(RequestPersonalAuth);
                            break;
                        // Any FAIL message other than these two cases shows nothing.
                        case ErrorMessage.LIMIT_IS_EXCEEDED:
                            cSingleton<GlobalManager>.instance.CreatePopup(cameraTrans).Init(CommonPopup.PopupType.OneButton, "월간 구매 한도 제한", "월간 구매 한도(50만원)을 초과하여\n더 이상 구매할 수 없습니다.", null);
                            break;
                    }
                    break;
            }
        });
    }
    #endregion

    #region IAB 구매
    /// <summary>
    /// IAB 구매 요청 응답
    /// </summary>
    /// <param name="parameters"> IAB 구매 요청</param>
    private void OnReceiveBuyIAP(Dictionary<byte, object> parameters)
    {
        BuyIAPResponse response = BuyIAPResponseParameters.GetResponse(parameters);
        Debug.Log(response.ToString());

        cSingleton<ReceiveManager>.instance.SetReceiveAction(() =>
        {
            switch (response.result)
            {
                case OperationResult.SUCCESS:
                    // The dictionary indexer throws KeyNotFoundException if the server's itemNo is
                    // not in shopItemListDic.
                    var iapItem = cSingleton<GlobalManager>.instance.shopItemListDic[response.itemNo];
                    // Both counts are cast to int and added to dia. Example: counts of 1000 and
                    // 100, plus a bonus of 50 while an OPEN event exists, add 1150 in total.
                    cSingleton<GlobalManager>.instance.user.dia += (int)iapItem.count1 + (int)iapItem.count2;
                    if (cSingleton<GlobalManager>.instance.eventInfoList.Find(x => x.kind == GameEventKind.OPEN) != null)
                    {
                        cSingleton<GlobalManager>.instance.user.dia += (int)iapItem.bonusCount;
                    }
                    Debug.Log("결제성공");
                    string strBuyCompleted = String.Empty;

                    //오픈 이벤트 확인
                    if (cSingleton<GlobalManager>.instance.eventInfoList.Find(x => x.kind == GameEventKind.OPEN) != null)
                    {
                        // The three-part message is used only when an OPEN event exists and the
                        // item has a bonus. Otherwise the two-part message is shown.
                        if (iapItem.bonusCount > 0)
                        {
                            // The [f8b44e] and [-] markers are NGUI inline colour tags around the
                            // item name and counts.
                            strBuyCompleted = string.Format("[f8b44e]{0}({1}개+{2}개+{3}개)[-]가 \n구매 완료되었습니다. \n 감사합니다.", iapItem.itemName, Utility.GetMoneyString(iapItem.count1, true), Utility.GetMoneyString(iapItem.count2, true), Utility.GetMoneyString(iapItem.bonusCount, true));
                        }
                        else
                        {
                            strBuyCompleted = string.Format("[f8b44e]{0}({1}개+{2}개)[-]가 \n구매 완료되었습니다. \n 감사합니다.", iapItem.itemName, Utility.GetMoneyString(iapItem.count1, true), Utility.GetMoneyString(iapItem.count2, true));
                        }
                    }
                    else
                    {
                        strBuyCompleted = string.Format("[f8b44e]{0}({1}개+{2}개)[-]가 \n구매 완료되었습니다. \n 감사합니다.", iapItem.itemName, Utility.GetMoneyString(iapItem.count1, true), Utility.GetMoneyString(iapItem.count2, true));

                    }
                    cSingleton<GlobalManager>.instance.CreatePopup(cameraTrans).Init(CommonPopup.PopupType.OneButton, "구매 완료", strBuyCompleted, null);
                    break;
                case OperationResult.FAIL:
                    Debug.Log("결제실패");
                    break;
            }
            // Runs after the switch for every result, so the diamond label is redrawn even when
            // the payment failed.
            uiWidget.CashUpdate(cSingleton<GlobalManager>.instance.user.dia);
        });
    }
    #endregion

    #region 본인 인증
    /// <summary>
    /// 본인인증을 요청할 패킷
    /// </summary>
    private void RequestPersonalAuth()
    {
        // Sent after the web view finishes, as set up in OnReceiveAllowIAP. The purchase itself is
        // not retried automatically, so the player has to start it again.
        PersonalAuthRequest request = new PersonalAuthRequest()
        {
            userId = cSingleton<GlobalManager>.instance.user.userId,
        };

        var parameters = PersonalAuthRequestParameters.GetParameters(request);
        cSingleton<ClientPeer>.instance.SendOperation(OperationCode.PersonalAuth, parameters);
    }

    /// <summary>
    /// 본인 인증 요청 응답
    /// </summary>
    /// <param name="parameters">본인인증을 요청한 이력 </param>
    private void OnReceivePersonalAuth(Dictionary<byte, object> parameters)
    {
        PersonalAuthResponse response = PersonalAuthResponseParameters.GetResponse(parameters);
        Debug.Log(response.ToString());

        cSingleton<ReceiveManager>.instance.SetReceiveAction(() =>
        {
            switch (response.result)
            {
                case OperationResult.SUCCESS:
                    cSingleton<GlobalManager>.instance.CreatePopup(cameraTrans).Init(CommonPopup.PopupType.OneButton, "성공", "본인인증에 성공하였습니다\n결제를 다시 진행해 주세요.", null);
                    break;
                case OperationResult.FAIL:
                    break;
            }
        });
    }
    #endregion

    #endregion

    #region 아이템 구매
    /// <summary>
    /// 아이템 구매 응답
    /// </summary>
    /// <param name="parameters">구매한 아이템 종류, 구매한 유저 번호</param>
    private void OnReceiveBuyItem(Dictionary<byte, object> parameters)
    {
        BuyItemResponse response = BuyItemResponseParameters.GetResponse(parameters);
        Debug.Log(response.ToString());

        cSingleton<ReceiveManager>.instance.SetReceiveAction(() =>
        {
            // The item is looked up before the result is checked. A missing itemNo therefore
            // throws even for a FAIL reply.
            ItemInfo itemInfo = cSingleton<GlobalManager>.instance.shopItemListDic[response.itemNo];

            switch (response.result)
            {
                case OperationResult.SUCCESS:
                    switch (itemInfo.kind)
                    {
                        // Every kind of item adds count1 to its own balance and takes price off
                        // the local diamonds. No new totals are read from the reply.
                        case ItemKind.GOLD:
                            cSingleton<GlobalManager>.instance.user.gold += itemInfo.count1;
                            cSingleton<GlobalManager>.instance.user.dia -= itemInfo.price;
                            string strMessage = string.Format("[f8b44e]{0}[-]가 \n구매 완료되었습니다. \n 감사합니다.", itemInfo.itemName);
                            cSingleton<GlobalManager>.instance.CreatePopup(cameraTrans).Init(CommonPopup.PopupType.OneButton, "구매 완료", strMessage, null);
                            // Gold changes go through GoldUpdate so the room buttons are
                            // re-checked against the new balance.
                            GoldUpdate();
                            uiWidget.CashUpdate(cSingleton<GlobalManager>.instance.user.dia);
                            break;
                        case ItemKind.SCORE_RESET:
                            cSingleton<GlobalManager>.instance.user.scoreResetCnt += (int)itemInfo.count1;
                            cSingleton<GlobalManager>.instance.user.dia -= itemInfo.price;
                            cSingleton<GlobalManager>.instance.CreatePopup(cameraTrans).Init(CommonPopup.PopupType.OneButton, "구매 완료", string.Format("[f8b44e]{0}[-]가 \n구매 완료되었습니다. \n 감사합니다.", itemInfo.itemName), null);
                            uiWidget.CashUpdate(cSingleton<GlobalManager>.instance.user.dia);
                            // Tells the profile setting panel that a new score-reset count is
                            // available. The scores themselves are only cleared when the
                            // ScoreReset reply arrives.
                            profileSetting.ScoreReset();
                            break;
                        case ItemKind.NICKNAME_CHANGE:
                            cSingleton<GlobalManager>.instance.user.nickChangeCnt += (int)itemInfo.count1;
                            cSingleton<GlobalManager>.instance.user.dia -= itemInfo.price;
                            cSingleton<GlobalManager>.instance.CreatePopup(cameraTrans).Init(CommonPopup.PopupType.OneButton, "구매 완료", string.Format("[f8b44e]{0}[-]이 \n구매 완료되었습니다. \n 감사합니다.", itemInfo.itemName), null);
                            uiWidget.CashUpdate(cSingleton<GlobalManager>.instance.user.dia);
                            profileSetting.NicknameChange();
                            break;
                        case ItemKind.DOUBLE_TALISMAN:
                            cSingleton<GlobalManager>.instance.user.doubleTalismanCnt += (int)itemInfo.count1;
                            cSingleton<GlobalManager>.instance.user.dia -= itemInfo.price;
                            cSingleton<GlobalManager>.instance.CreatePopup(cameraTrans).Init(CommonPopup.PopupType.OneButton, "구매 완료", string.Format("[f8b44e]{0}[-]이 \n구매 완료되었습니다. \n 감사합니다.", itemInfo.itemName), null);
                            uiWidget.CashUpdate(cSingleton<GlobalManager>.instance.user.dia);
                            uiWidget.CharmUpdate(cSingleton<GlobalManager>.instance.user.doubleTalismanCnt);
                            // Item kinds not listed here fall through with no state change and no
                            // popup.
                            break;
                    }
                    break;
                case OperationResult.FAIL:
                    cSingleton<GlobalManager>.instance.CreatePopup(cameraTrans).Init(CommonPopup.PopupType.OneButton, "구매 실패", "구매에 실패 하였습니다", null);
                    break;
            }
        });
    }

    #endregion

    #region 출첵
    /// <summary>
    /// 출첵 응답
    /// </summary>
    /// <param name="parameters">출첵 응답</param>
    private void OnReceiveAttendCheck(Dictionary<byte, object> parameters)
    {
        AttendCheckResponse response = AttendCheckResponseParameters.GetResponse(parameters);
        Debug.Log(response.ToString());

        cSingleton<ReceiveManager>.instance.SetReceiveAction(() =>
        {
            switch (response.result)
            {
                // A successful attendance check only asks DorrilioManager to reload the gift box.
                case OperationResult.SUCCESS:
                    Debug.Log("출석 체크 성공");
                    dorrilioManager.RequsetGiftBox();
                    break;
                case OperationResult.FAIL:
                    Debug.Log("출석 체크 실패");
                    // A failed attendance check is only logged.
                    break;
            }
        });
    }
    #endregion

    #region 닉변
    /// <summary>
    /// Handles the reply to a nickname change. The new name itself was stored earlier in
    /// GlobalManager.changeNickname.
    /// </summary>
    private void OnReceiveNicknameChange(Dictionary<byte, object> parameters)
    {
        NicknameChangeResponse response = NicknameChangeResponseParameters.GetResponse(parameters);
        Debug.Log(response.ToString());

        cSingleton<ReceiveManager>.instance.SetReceiveAction(() =>
        {
            switch (response.result)
            {
                case OperationResult.SUCCESS:
                    Debug.Log("닉네임 변경 성공");
                    CommonPopup commonPopup = cSingleton<GlobalManager>.instance.CreatePopup(cameraTrans);
                    commonPopup.Init(CommonPopup.PopupType.OneButton, "닉네임 변경", "닉네임이 변경되었습니다.", null);
                    // The change allowance is decremented locally after success. NicknameChange
                    // then copies the pending name into the user and updates every place that
                    // shows it.
                    cSingleton<GlobalManager>.instance.user.nickChangeCnt--;
                    NicknameChange();
                    break;
                case OperationResult.FAIL:
                    Debug.Log("닉네임 변경 실패");
                    // FAIL messages other than these two only produce the log line.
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
    #endregion

    #region 유저 세팅 변경
    /// <summary>
    /// On success the whole reply is passed to GlobalManager.UserSettingChange. The lobby updates
    /// none of its own widgets for this.
    /// </summary>
    private void OnReceiveUserSettingChange(Dictionary<byte, object> parameters)
    {
        UserSettingChangeResponse response = UserSettingChangeResponseParameters.GetResponse(parameters);
        Debug.Log(response.ToString());
        cSingleton<ReceiveManager>.instance.SetReceiveAction(() =>
        {
            switch (response.result)
            {
                case OperationResult.SUCCESS:
                    Debug.Log("유저 세팅 변경 성공");
                    cSingleton<GlobalManager>.instance.UserSettingChange(response);
                    break;
                case OperationResult.FAIL:
                    Debug.Log("유저 세팅 변경 실패");
                    break;
            }
        });
    }
    #endregion

    #region 전적 초기화
    /// <summary>
    /// Handles the reply to a score reset, with all of the work done in the queued action.
    /// </summary>
    private void OnReceiveScoreReset(Dictionary<byte, object> parameters)
    {
        ScoreResetResponse response = ScoreResetResponseParameters.GetResponse(parameters);
        Debug.Log(response.ToString());
        cSingleton<ReceiveManager>.instance.SetReceiveAction(() =>
        {
            switch (response.result)
            {
                case OperationResult.SUCCESS:
                    Debug.Log("전적 초기화 성공");
                    // Uses up one score-reset allowance. profile.ScoreReset then zeroes the wins
                    // and defeats on the global user and redraws "0전 0승".
                    cSingleton<GlobalManager>.instance.user.scoreResetCnt--;
                    profile.ScoreReset();
                    CommonPopup commonPopup = cSingleton<GlobalManager>.instance.CreatePopup(cameraTrans);
                    commonPopup.Init(CommonPopup.PopupType.OneButton, "전적 초기화", "전적 기록이 초기화 되었습니다.", null);
                    profileSetting.ScoreReset();
                    break;
                case OperationResult.FAIL:
                    Debug.Log("전적 초기화 실패");
                    break;
            }
        });
    }
    #endregion

    /// <summary>
    ///    로비에서 프로필 사진을 변경하는 함수
    /// </summary>
    public void ProfilePhotoChange()
    {
        // Only one portrait widget is active at a time: the downloaded texture for PICTURE, and
        // the illustration sprite for any other type. Both are sized 80 by 80.
        if (cSingleton<GlobalManager>.instance.user.portraitType == PortraitType.PICTURE)
        {
            profile.picture.gameObject.SetActive(true);
            profile.picture.mainTexture = cSingleton<GlobalManager>.instance.user.urlTexture2D;
            profile.spPicture.gameObject.SetActive(false);
            profile.picture.width = 80;
            profile.picture.height = 80;
        }
        else
        {
            profile.picture.gameObject.SetActive(false);
            profile.spPicture.gameObject.SetActive(true);
            // The sprite name comes from illustKeyDic by the user's illustNum. A missing key
            // throws KeyNotFoundException.
            profile.spPicture.spriteName = cSingleton<GlobalManager>.instance.illustKeyDic[cSingleton<GlobalManager>.instance.user.illustNum];
            profile.spPicture.width = 80;
            profile.spPicture.height = 80;
        }

        profileSetting.ProfilePhotoSettring();
    }
    /// <summary>
    ///    로비에서 닉네임을 변경하는 함수
    /// </summary>
    private void NicknameChange()
    {
        // Copies the name that was set before the change request, so this must only run after a
        // successful reply.
        cSingleton<GlobalManager>.instance.user.nickname = cSingleton<GlobalManager>.instance.changeNickname;
        profile.SetName(cSingleton<GlobalManager>.instance.user.nickname);
        profileSetting.NicknameChange();
        // The name is also pushed to DorrilioManager's setting panel so it matches the lobby
        // label.
        dorrilioManager.SettingPanel.NicknameUpdate();
    }
    #region 로비 관성막기
    /// <summary>
    /// 로비에서 로비외 이동시 로비 UI 숨김 현상 수정
    /// </summary>
    public void TopWidgetAllActive()
    {
        // Turns back on every top widget that the shop, profile, post and gift handlers hide, plus
        // the gold and diamond widgets.
        objProfile.SetActive(true);
        objGold.SetActive(true);
        objDia.SetActive(true);
        objOption.SetActive(true);
        objTopBg.SetActive(true);
    }
    #endregion

    #region 로비
    /// <summary>
    /// 로비에서 연결 상태 체크,여기서 연결 끊김 팝업 발생
    /// </summary>
    void InspectConnet()
    {
        // Checked every frame from Update. Either flag being false counts as a lost connection.
        if (!cSingleton<GlobalManager>.instance.Isconnect || !cSingleton<GlobalManager>.instance.isNetworkOk)
        {
            if (!cSingleton<GlobalManager>.instance.isGameExitOn)
            {
                // isGameExitOn is set first, so at most one disconnect popup is ever created.
                // Isconnect is also set back to true, but isNetworkOk is left unchanged.
                cSingleton<GlobalManager>.instance.isGameExitOn = true;
                cSingleton<GlobalManager>.instance.Isconnect = true;
                CommonPopup popup = cSingleton<GlobalManager>.instance.CreatePopup(cameraTrans);
                popup.Init(CommonPopup.PopupType.OneButton, "연결 끊김", "서버와의 연결이 끊어졌습니다.\n네트워크 상태를 확인해주세요.", QuitCommon);
            }
        }
    }
    /// <summary>
    /// 로비에서 연결 해제
    /// </summary>
    private void QuitCommon()
    {
        // Application.Quit has no effect in the Unity Editor, so there the popup just closes and
        // the scene keeps running.
        Application.Quit();
    }
    /// <summary>
    /// 로비에서의 업데이트 함수 (말 그대로 업데이트,여기서 esc 팝업)
    /// </summary>
    void Update()
    {
        // The connection is checked before any input is handled, every frame.
        InspectConnet();

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            bool isActive = false;
            // Any active window in objWindow blocks the escape popup. A single active entry is
            // enough to stop the search.
            foreach (var item in objWindow)
            {
                if (item.activeSelf == true)
                {
                    isActive = true;
                    break;
                }
            }
            // Unity's == operator treats a destroyed object as null, so once the escape popup has
            // been destroyed, another Escape press can open a new one.
            if (isActive == false && objEscapePopup == null)
            {
                EscapePopup escapePopup = cSingleton<GlobalManager>.instance.CreateEscapePopup(cameraTrans);
                objEscapePopup = escapePopup.gameObject;
                escapePopup.EscapePopupInit();
            }
        }
    }
    #endregion
}
