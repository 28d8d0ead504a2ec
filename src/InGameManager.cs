/*
 * Drives the card table scene: it loads the hand-ranking tables for the current game mode,
 * collects the seat slots, registers handlers for server operations and events with ClientPeer,
 * and then asks the server for the room state. Each handler parses its parameter dictionary at
 * once but wraps its scene work in a delegate passed to ReceiveManager.SetReceiveAction, so the
 * visible reaction happens whenever ReceiveManager runs that delegate. Game state shared between
 * handlers, such as players, their cards, own and first positions, pot, call cost and event flags,
 * lives in the GlobalManager singleton. GetClientSlot turns server positions into local slot
 * indexes and places the local player at slot 0. A round runs from room info and ready, through
 * game start, betting, added cards, genealogy selection and open-all, to the end message, which
 * leads either to a rematch popup or to a delayed reset that also carries out any reserved leave
 * or room move.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class InGameManager : MonoBehaviour
{
    /// <summary>
    /// Parent object whose child InGameUserSlot components are collected in Awake; their child
    /// order becomes the slot index order that GetClientSlot counts in.
    /// </summary>
    public GameObject slots;
    /// <summary>
    /// Filled from the children of slots in Awake. Index 0 is the local player because
    /// GetClientSlot(myPlayerPos) returns 0, and the array length is used as the table size
    /// wherever positions wrap around.
    /// </summary>
    public InGameUserSlot[] inGameUserSlots;

    public UIButton btnLeaveRoom;
    public UIButton btnMoveRoom;
    public UILabel lbAllBettingMoney;
    public UILabel lbCallCost;
    public UILabel currentBettingMoney;
    public CardManager cardManager;
    public FirstOpenSelect firstOpenSelect;
    public GenealogyView genealogyView;
    public SelectGenealogy selectGenealogy;
    public EffectManager effectManager;
    public GameResult gameResult;
    public UILabel jackpot1;
    /// <summary>
    /// Each entry is handed this manager in Awake and matched by its beAction in
    /// SetBettingController, so the server's action list picks which entries light up.
    /// </summary>
    public BtnBettingAction[] btnBettingAction;
    public GameObject jackpot2;
    /// <summary>
    /// Set in OnOpenCardAllResponse to the last seat in opening order whose player is still playing
    /// and has not folded.
    /// </summary>
    public PlayerPosition lastOpenCardAllUserPos;
    public RematchPopup rematchPopup;
    public GameObject objBackground;
    public GameObject objBackgroundEvent;
    public UILabel lbRoomKind;
    public Transform cameraTrans;
    /// <summary>
    /// Every sprite in this array gets its atlas swapped in Awake for the card atlas held by
    /// GlobalManager.
    /// </summary>
    public UISprite[] allCards;
    public BannerController bannerController;
    public GameObject objLoading;
    public Jackpot2Effect jackpot2Effect;
    public JangsaEffect jangsaEffect;



    #region
    /// <summary>
    /// Writes the pot and the call cost into GlobalManager before touching any label, so the stored
    /// values update even when a label reference is unset. Each label is checked with Unity's
    /// object truth test and gets the formatted amount plus the gold unit text. A nonzero
    /// currentBetting also shows a floating "+ amount" popup; the default of 0 skips it.
    /// </summary>
    public void SetBettingInfo(long allbettingmoney, long callcost, long currentBetting = 0)
    {
        cSingleton<GlobalManager>.instance.bettingMoney = allbettingmoney;
        cSingleton<GlobalManager>.instance.callCost = callcost;

        if (lbAllBettingMoney)
        {
            lbAllBettingMoney.text = Utility.GetMoneyString(allbettingmoney) + " 골드";
        }

        if (lbCallCost)
        {
            lbCallCost.text = Utility.GetMoneyString(callcost) + " 골드";
        }

        // The alpha and position tweens are reset before they play, so two bets in quick
        // succession each replay the popup from its starting point instead of resuming a
        // half-finished tween.
        if (currentBettingMoney && currentBetting != 0)
        {
            currentBettingMoney.gameObject.SetActive(true);
            currentBettingMoney.text = string.Format("+ {0}", Utility.GetMoneyString(currentBetting));
            currentBettingMoney.GetComponent<TweenAlpha>().ResetToBeginning();
            currentBettingMoney.GetComponent<TweenAlpha>().PlayForward();
            currentBettingMoney.GetComponent<TweenPosition>().ResetToBeginning();
            currentBettingMoney.GetComponent<TweenPosition>().PlayForward();
        }
    }

    /// <summary>
    /// Passes zero for all three values, so both labels read zero and the popup stays hidden.
    /// </summary>
    public void ResetBettingInfo()
    {
        SetBettingInfo(0, 0, 0);
    }
    #endregion

    #region Jackpot
    /// <summary>
    /// The jackpot text is parsed with Convert.ToInt64 inside the deferred action, so a message
    /// that is not a whole number throws when ReceiveManager runs the action, not when the event
    /// arrives.
    /// </summary>
    private void OnReceiveJackpot(string message)
    {
        ReceiveManager.VoidDelegate voidAction = delegate ()
        {
            cSingleton<GlobalManager>.instance.jackpot = System.Convert.ToInt64(message);
            JackpotUpdate();
        };

        cSingleton<ReceiveManager>.instance.SetReceiveAction(voidAction);
    }

    /// <summary>
    /// Only stores the second jackpot value. No label is refreshed here, unlike the first jackpot,
    /// which updates through JackpotUpdate.
    /// </summary>
    private void OnReceiveJackpot2(string message)
    {
        ReceiveManager.VoidDelegate voidAction = delegate ()
        {
            cSingleton<GlobalManager>.instance.jackpot2 = System.Convert.ToInt64(message);
        };

        cSingleton<ReceiveManager>.instance.SetReceiveAction(voidAction);
    }
    #endregion

    #region Message
    /// <summary>
    /// Shows the server notice under the scene camera transform stored in cameraTrans.
    /// </summary>
    void OnReceiveNoticeMessage(string message)
    {
        ReceiveManager.VoidDelegate voidAction = delegate ()
        {
            cSingleton<GlobalManager>.instance.CreateNotice(cameraTrans, message);
        };

        cSingleton<ReceiveManager>.instance.SetReceiveAction(voidAction);
    }

    /// <summary>
    /// The disconnect text is stored as soon as the event arrives, while setting isDisconnected and
    /// loading the Login scene wait until ReceiveManager runs the action.
    /// </summary>
    void OnReceiveDisconnectedMessage(string message)
    {
        cSingleton<GlobalManager>.instance.strDisconnected = message;

        ReceiveManager.VoidDelegate voidAction = delegate ()
        {
            cSingleton<GlobalManager>.instance.isDisconnected = true;

            SceneManager.LoadScene("Login");
        };

        cSingleton<ReceiveManager>.instance.SetReceiveAction(voidAction);
    }
    #endregion
    /// <summary>
    /// The order of setup matters here: genealogy tables load before the slots and genealogy view,
    /// handlers are registered before the room info request goes out so the reply has a handler,
    /// and Mapping wires the room buttons before their reservation flags are reset further down.
    /// </summary>
    private void Awake()
    {
        // The loading overlay stays up until CoLoadingScreenClose hides it, two seconds after
        // RoomDrawData has drawn the room.
        objLoading.SetActive(true);

        // Godori mode uses the Genealogy_Godori tables; any other mode uses Genealogy. Later
        // JANGSA handling in NONE mode calls Genealogy.Init again.
        if (cSingleton<GlobalManager>.instance.gameMode == GameMode.GODORI)
        {
            Genealogy_Godori.Init();
        }
        else
        {
            Genealogy.Init();
        }

        // Rebuilds the slot array from the scene each time Awake runs, replacing anything assigned
        // in the inspector.
        inGameUserSlots = slots.GetComponentsInChildren<InGameUserSlot>();

        foreach (InGameUserSlot inGameUserSlot in inGameUserSlots)
        {
            inGameUserSlot.Init();
        }

        cardManager.Init();

        effectManager.OffGenealogy();

        // ClearReceiveNotification runs first, so every registration below is made after whatever
        // that call resets. JoinPlayerInfo is not in this list; RoomDrawData registers it once the
        // room has been drawn.
        cSingleton<ClientPeer>.instance.ClearReceiveNotification();
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(EventCode.DisconnectedMessage, OnReceiveDisconnectedMessage);
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(EventCode.NoticeMessage, OnReceiveNoticeMessage);
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(OperationCode.RoomInfo, OnReceiveRoomInfoResponse);
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(OperationCode.LeaveRoom, OnLeaveRoomResponse);
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(OperationCode.MoveRoom, OnMoveRoomResponse);
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(OperationCode.StartSutdaGame, OnStartSutdaGameResponse);
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(OperationCode.OpenCard, OnOpenCardResponse);
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(OperationCode.StartBetting, OnStartBettingResponse);
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(OperationCode.Betting, OnBettingResponse);
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(OperationCode.OpenCardAll, OnOpenCardAllResponse);
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(OperationCode.EndSutdaGame, OnEndSutdaGameResponse);
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(OperationCode.AddedCard, OnAddedCardResponse);
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(OperationCode.SelectGenealogy, OnSelectGenealogyResponse);
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(OperationCode.StartSelectGenealogy, OnStartSelectGenealogyResponse);
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(OperationCode.StartRematchGame, OnStartRematchGameResponse);
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(OperationCode.JoinRematch, OnJoinRematchResponse);
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(OperationCode.ReportBackground, OnReceiveBackgroundResponse);
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(EventCode.SavedJackpot, OnReceiveJackpot);
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(EventCode.SavedJackpot2, OnReceiveJackpot2);

        Mapping();
        RequestRoomInfo();
        firstOpenSelect.Init();
        genealogyView.Init();

        // inGameManager is marked NonSerialized, so the inspector cannot set it; each entry gets
        // it here before Init wires its click, and all buttons start disabled until the server
        // sends an action list.
        if (btnBettingAction != null)
        {
            foreach (BtnBettingAction bettingController in btnBettingAction)
            {
                bettingController.inGameManager = this;
                bettingController.Init();
                bettingController.SetActive(false);
            }
        }

        ResetBettingInfo();
        selectGenealogy.Init();
        CurrentSlotsInit();

        gameResult.Init();
        // Both reservation flags start cleared, and LeaveRoom and MoveRoom redraw the buttons in
        // their off sprites to match.
        cSingleton<GlobalManager>.instance.isLeaveRoom = false;
        LeaveRoom(cSingleton<GlobalManager>.instance.isLeaveRoom);
        // The in-game event dictionary is emptied here; RoomDrawData and OnStartSutdaGameResponse
        // later build banners and effects from whatever it holds by then.
        cSingleton<GlobalManager>.instance.inGameEventDict.Clear();

        cSingleton<GlobalManager>.instance.isMoveRoom = false;
        MoveRoom(cSingleton<GlobalManager>.instance.isMoveRoom);
        rematchPopup.Init();

        // The room title shows the stake amount looked up from the stored room kind and game mode.
        lbRoomKind.text = string.Format("{0} 골드 방", Utility.GetMoneyString(Utility.GetRoomMoneyByRoomKind(cSingleton<GlobalManager>.instance.roomKind, cSingleton<GlobalManager>.instance.gameMode)));
        cSingleton<GlobalManager>.instance.sceneCameraTrans = cameraTrans;

        cSingleton<SoundManager>.instance.InGameBGMPlay();

        for (int i = 0; i < allCards.Length; i++)
        {
            allCards[i].atlas = cSingleton<GlobalManager>.instance.atlasCard;
        }

        // Shows the jackpot value already stored in GlobalManager, while the second jackpot object
        // starts hidden.
        JackpotUpdate();
        jackpot2.SetActive(false);
        bannerController.gameObject.SetActive(true);

        jackpot2Effect.Init();
    }

    #region Room
    /// <summary>
    /// Sets up the leave and move buttons as toggles that reserve an action. Turning one on sends
    /// its request at once, while turning it off only clears the flag and sends nothing. Each
    /// button also clears the other's reservation, so at most one of the two stays reserved.
    /// </summary>
    void Mapping()
    {
        if (btnLeaveRoom)
        {
            EventDelegate.Add(btnLeaveRoom.onClick, delegate ()
            {
                cSingleton<SoundManager>.instance.Buttoneffectpaly();

                // For example, a first click sets isLeaveRoom to true and sends LeaveRoom; a
                // second click sets it back to false without a request, and CoResetGame then finds
                // nothing to act on.
                if (cSingleton<GlobalManager>.instance.isLeaveRoom)
                {
                    cSingleton<GlobalManager>.instance.isLeaveRoom = false;
                }
                else
                {
                    cSingleton<GlobalManager>.instance.isLeaveRoom = true;
                    RequestLeaveRoom();
                }

                LeaveRoom(cSingleton<GlobalManager>.instance.isLeaveRoom);

                // Keeps the two reservations mutually exclusive: reserving a leave drops any
                // pending move, and the move button does the same for leave.
                if (cSingleton<GlobalManager>.instance.isMoveRoom)
                {
                    cSingleton<GlobalManager>.instance.isMoveRoom = false;
                    MoveRoom(false);
                }
            });
        }

        if (btnMoveRoom)
        {
            EventDelegate.Add(btnMoveRoom.onClick, delegate ()
            {
                cSingleton<SoundManager>.instance.Buttoneffectpaly();

                if (cSingleton<GlobalManager>.instance.isMoveRoom)
                {
                    cSingleton<GlobalManager>.instance.isMoveRoom = false;
                }
                else
                {
                    cSingleton<GlobalManager>.instance.isMoveRoom = true;

                    RequestMoveRoom();
                }

                MoveRoom(cSingleton<GlobalManager>.instance.isMoveRoom);

                if (cSingleton<GlobalManager>.instance.isLeaveRoom)
                {
                    cSingleton<GlobalManager>.instance.isLeaveRoom = false;
                    LeaveRoom(false);
                }
            });
        }

        // Hides both room buttons for a second at scene start, before any click can reach the
        // toggles above.
        StartCoroutine(ActivateButtonAfterOneSecond());

    }

    /// <summary>
    /// Stores the move reservation flag and swaps the button art: "bt_room_2" when reserved and
    /// "bt_room_1" when not. Setting both normalSprite and the UISprite's spriteName keeps the idle
    /// state of the button and what is shown now in step.
    /// </summary>
    void MoveRoom(bool active)
    {
        if (active)
        {
            cSingleton<GlobalManager>.instance.isMoveRoom = active;
            btnMoveRoom.normalSprite = "bt_room_2";
            btnMoveRoom.GetComponent<UISprite>().spriteName = "bt_room_2";
        }
        else
        {
            cSingleton<GlobalManager>.instance.isMoveRoom = active;
            btnMoveRoom.normalSprite = "bt_room_1";
            btnMoveRoom.GetComponent<UISprite>().spriteName = "bt_room_1";
        }
    }

    /// <summary>
    /// Same pattern as MoveRoom for the leave reservation, using "bt_roomout_2" when reserved and
    /// "bt_roomout_1" when not.
    /// </summary>
    void LeaveRoom(bool active)
    {
        if (active)
        {
            cSingleton<GlobalManager>.instance.isLeaveRoom = active;
            btnLeaveRoom.normalSprite = "bt_roomout_2";
            btnLeaveRoom.GetComponent<UISprite>().spriteName = "bt_roomout_2";
        }
        else
        {
            cSingleton<GlobalManager>.instance.isLeaveRoom = active;
            btnLeaveRoom.normalSprite = "bt_roomout_1";
            btnLeaveRoom.GetComponent<UISprite>().spriteName = "bt_roomout_1";
        }
    }

    /// <summary>
    /// The while loop runs exactly once, so both buttons are hidden, one second passes, and then
    /// both are shown again.
    /// </summary>
    IEnumerator ActivateButtonAfterOneSecond()
    {
        bool loop = true;

        btnLeaveRoom.gameObject.SetActive(false);
        btnMoveRoom.gameObject.SetActive(false);

        while (loop)
        {
            yield return new WaitForSeconds(1f);
            loop = false;
        }

        btnLeaveRoom.gameObject.SetActive(true);
        btnMoveRoom.gameObject.SetActive(true);

        yield break;
    }
    #endregion

    #region RoomInfo
    /// <summary>
    /// Sends the stored user id and room id. The reply goes to OnReceiveRoomInfoResponse, which
    /// Awake registers before this call.
    /// </summary>
    void RequestRoomInfo()
    {
        RoomInfoRequest request = new RoomInfoRequest();
        request.userId = cSingleton<GlobalManager>.instance.user.userId;
        request.roomId = cSingleton<GlobalManager>.instance.user.roomId;

        Dictionary<byte, object> parameters = RoomInfoRequestParameters.GetParameters(request);

        cSingleton<ClientPeer>.instance.SendOperation(OperationCode.RoomInfo, parameters);
    }

    /// <summary>
    /// Three outcomes send the player back to the Lobby with roomId reset to 0 and
    /// isRequestRoomInfoFaile set: a FAIL result, a SUCCESS reply whose own position is NONE, or
    /// one whose player map lacks that position. Only a SUCCESS that includes the player applies
    /// the room state, marks the first player and draws the room.
    /// </summary>
    void OnReceiveRoomInfoResponse(Dictionary<byte, object> parameters)
    {
        RoomInfoResponse response = RoomInfoResponseParameters.GetResponse(parameters);
        Debug.Log(response.ToString());

        ReceiveManager.VoidDelegate voidAction = delegate ()
        {
            switch (response.result)
            {
                case OperationResult.SUCCESS:

                    if (response.myPlayerPos == PlayerPosition.NONE)
                    {
                        cSingleton<GlobalManager>.instance.isRequestRoomInfoFaile = true;
                        cSingleton<GlobalManager>.instance.user.roomId = 0;
                        SceneManager.LoadScene("Lobby");
                    }
                    else if (!response.players.ContainsKey(response.myPlayerPos))
                    {
                        cSingleton<GlobalManager>.instance.isRequestRoomInfoFaile = true;
                        cSingleton<GlobalManager>.instance.user.roomId = 0;
                        SceneManager.LoadScene("Lobby");
                    }
                    else
                    {
                        // SetRoomInfo has to run before SelectFirst and RoomDrawData, because both
                        // read positions, players and cards back out of GlobalManager.
                        cSingleton<GlobalManager>.instance.SetRoomInfo(response);
                        SelectFirst(response.firstPos);
                        RoomDrawData();
                    }
                    break;

                case OperationResult.FAIL:
                    Debug.Log(response.message);
                    cSingleton<GlobalManager>.instance.isRequestRoomInfoFaile = true;
                    cSingleton<GlobalManager>.instance.user.roomId = 0;
                    SceneManager.LoadScene("Lobby");
                    break;
            }
        };

        cSingleton<ReceiveManager>.instance.SetReceiveAction(voidAction);
    }
    #endregion

    #region JoinPlayerInfo
    /// <summary>
    /// Adds a newcomer to both the raw players map and playersDic with Dictionary.Add, so the seat
    /// must not already be in either map or Add throws. The slot is cleared with ResetSlot before
    /// SetPlayer so nothing left from an earlier occupant remains.
    /// </summary>
    void OnReceiveJoinPlayerInfoResponse(Dictionary<byte, object> parameters)
    {
        JoinPlayerInfo response = JoinPlayerInfoParameters.GetResponse(parameters);
        Debug.Log(response.ToString());

        ReceiveManager.VoidDelegate voidAction = delegate ()
        {
            cSingleton<GlobalManager>.instance.players.Add(response.pos, response.player);
            SutdaPlayer sutdaPlayer = cSingleton<GlobalManager>.instance.GetNewPlayerData(response.player);
            cSingleton<GlobalManager>.instance.playersDic.Add(response.pos, sutdaPlayer);

            inGameUserSlots[GetClientSlot(response.pos)].ResetSlot();
            inGameUserSlots[GetClientSlot(response.pos)].SetPlayer(sutdaPlayer, response.pos);
        };

        cSingleton<ReceiveManager>.instance.SetReceiveAction(voidAction);
    }
    #endregion

    #region 나가기
    /// <summary>
    /// Sends the room id and own seat; the server reply is handled in OnLeaveRoomResponse.
    /// </summary>
    void RequestLeaveRoom()
    {
        LeaveRoomRequest request = new LeaveRoomRequest();
        request.roomId = cSingleton<GlobalManager>.instance.user.roomId;
        request.pos = cSingleton<GlobalManager>.instance.myPlayerPos;

        Dictionary<byte, object> parameters = LeaveRoomRequestParameters.GetParameters(request);

        cSingleton<ClientPeer>.instance.SendOperation(OperationCode.LeaveRoom, parameters);
    }

    /// <summary>
    /// The reply can name any seat, not only the local one. On SUCCESS that seat's slot is emptied
    /// and the seat is removed from all four per-seat maps, and a missing key in any map is simply
    /// skipped. The Lobby is loaded only when the seat that left is the local player's.
    /// </summary>
    void OnLeaveRoomResponse(Dictionary<byte, object> parameters)
    {
        LeaveRoomResponse response = LeaveRoomResponseParameters.GetResponse(parameters);
        Debug.Log(response.ToString());

        ReceiveManager.VoidDelegate voidAction = delegate ()
        {
            switch (response.result)
            {
                case OperationResult.SUCCESS:
                    inGameUserSlots[GetClientSlot(response.pos)].LeavePlayer();
                    cSingleton<GlobalManager>.instance.players.Remove(response.pos);
                    cSingleton<GlobalManager>.instance.playerCard.Remove(response.pos);
                    cSingleton<GlobalManager>.instance.playersDic.Remove(response.pos);
                    cSingleton<GlobalManager>.instance.playersCardsDic.Remove(response.pos);

                    if (response.pos == cSingleton<GlobalManager>.instance.myPlayerPos)
                        SceneManager.LoadScene("Lobby");
                    break;

                case OperationResult.FAIL:
                    Debug.Log(response.message);
                    break;
            }
        };

        cSingleton<ReceiveManager>.instance.SetReceiveAction(voidAction);
    }
    #endregion

    #region 방 이동 
    /// <summary>
    /// Sends user id, current room kind, game mode and own seat, so the server can find another
    /// room of the same kind and mode.
    /// </summary>
    void RequestMoveRoom()
    {
        MoveRoomRequest request = new MoveRoomRequest();
        request.userId = cSingleton<GlobalManager>.instance.user.userId;
        request.kind = cSingleton<GlobalManager>.instance.roomKind;
        request.mode = cSingleton<GlobalManager>.instance.gameMode;
        request.pos = cSingleton<GlobalManager>.instance.myPlayerPos;

        Dictionary<byte, object> parameters = MoveRoomRequestParameters.GetParameters(request);

        cSingleton<ClientPeer>.instance.SendOperation(OperationCode.MoveRoom, parameters);
    }

    /// <summary>
    /// On SUCCESS the new room id is stored before the Loading scene is loaded, so the next scene
    /// sees it. A FAIL is only logged, and the move reservation flag and button art stay on.
    /// </summary>
    void OnMoveRoomResponse(Dictionary<byte, object> parameters)
    {
        MoveRoomResponse response = MoveRoomResponseParameters.GetResponse(parameters);
        Debug.Log(response.ToString());

        ReceiveManager.VoidDelegate voidAction = delegate ()
        {
            switch (response.result)
            {
                case OperationResult.SUCCESS:
                    cSingleton<GlobalManager>.instance.user.roomId = response.roomId;
                    Debug.Log("방 이동 응답");
                    SceneManager.LoadScene("Loading");
                    break;

                case OperationResult.FAIL:
                    Debug.Log(response.message);
                    break;
            }
        };

        cSingleton<ReceiveManager>.instance.SetReceiveAction(voidAction);
    }
    #endregion

    #region ReadyForGame
    /// <summary>
    /// Sent from RoomDrawData after the slots are drawn, announcing this seat as ready in the
    /// stored room.
    /// </summary>
    void RequestReadyForGame()
    {
        ReadyForGameRequest request = new ReadyForGameRequest();
        request.roomId = cSingleton<GlobalManager>.instance.user.roomId;
        request.pos = cSingleton<GlobalManager>.instance.myPlayerPos;

        Dictionary<byte, object> parameters = ReadyForGameRequestParameters.GetParameters(request);

        cSingleton<ClientPeer>.instance.SendOperation(OperationCode.ReadyForGame, parameters);
    }
    #endregion

    #region StartSutdaGame
    /// <summary>
    /// Handles the deal. After GlobalManager applies the response, banners are rebuilt from the
    /// current event dictionary, event effects start, each dealt seat gets its start state, ante
    /// chips and an animation back to its origin, the ante is taken off gold, and the cards are
    /// dealt one round after another.
    /// </summary>
    void OnStartSutdaGameResponse(Dictionary<byte, object> parameters)
    {
        StartSutdaGameResponse response = StartSutdaGameResponseParameters.GetResponse(parameters);
        Debug.Log(response.ToString());
        
        ReceiveManager.VoidDelegate voidAction = delegate ()
        {
            cSingleton<GlobalManager>.instance.StartSutdaGame(response);
            bannerController.ClearBanner();

            foreach (var item in cSingleton<GlobalManager>.instance.inGameEventDict)
            {
                bannerController.Add(this, item);
            }
            // Init on the banner only runs while its object is active; the Add calls above still
            // queue the banners either way.
            if (bannerController.gameObject.activeSelf)
            {
                bannerController.Init(this);
            }

            if (cSingleton<GlobalManager>.instance.inGameEventDict.ContainsKey(GameEventKind.JACKPOT2))
            {
                jackpot2Effect.OnJackPot2Effect();
            }

            // In NONE mode with a JANGSA event the base tables and the genealogy view are rebuilt.
            // The normal background is switched on here, but the same JANGSA check after the deal
            // switches to the event background, so the event background is what remains.
            if (cSingleton<GlobalManager>.instance.gameMode == GameMode.NONE)
            {
                if (cSingleton<GlobalManager>.instance.inGameEventDict.ContainsKey(GameEventKind.JANGSA))
                {
                    Genealogy.Init();
                    genealogyView.Init();
                    genealogyView.GenealogyViewReset();
                    objBackground.SetActive(true);
                    objBackgroundEvent.SetActive(false);

                    if (jangsaEffect != null)
                    {
                        jangsaEffect.StartEffect();
                    }
                }
            }


            // Each dealt seat gets the same share of the pot for its chip animation. For example,
            // a totalBet of 4000 with 4 seats sends 1000 from each slot, and integer division
            // drops any remainder.
            foreach (KeyValuePair<PlayerPosition, List<Card>> playerCard in response.playerCardDict)
            {
                int slotIndex = GetClientSlot(playerCard.Key);

                inGameUserSlots[slotIndex].inGamePlayer.GameStart();
                effectManager.MoneyGo(response.totalBet / response.playerCardDict.Count, inGameUserSlots[slotIndex].moneyStartPos.transform.position);

                if (cSingleton<GlobalManager>.instance.gameMode == GameMode.GODORI)
                {
                    inGameUserSlots[slotIndex].StartAnimation("AniGodoriOriginPos", 1f);
                }
                else
                {
                    inGameUserSlots[slotIndex].StartAnimation("AniTreeOriginPos", 1f);
                }
            }

            MoneyUpdate();

            // Each deal starts inside the completion callback of the previous one, so card 1, then
            // card 2, then card 3 in Godori mode are dealt in order, and GiveCardEndCall with the
            // server's time limit runs only after the last deal.
            cardManager.GiveVoidCard(1, delegate
            {
                cardManager.GiveVoidCard(2, delegate
                {
                    if (cSingleton<GlobalManager>.instance.gameMode == GameMode.GODORI)
                    {
                        cardManager.GiveVoidCard(3, delegate
                        {
                            cardManager.GiveCardEndCall(response.timelimit);
                        });
                    }
                    else
                    {
                        cardManager.GiveCardEndCall(response.timelimit);
                    }
                });
            });

            if (cSingleton<GlobalManager>.instance.inGameEventDict.ContainsKey(GameEventKind.JANGSA))
            {
                objBackground.SetActive(false);
                objBackgroundEvent.SetActive(true);
            }
        };

        cSingleton<ReceiveManager>.instance.SetReceiveAction(voidAction);
    }
    #endregion

    #region OpenCard
    /// <summary>
    /// Copies month, pattern and isOpened into a fresh Card so the request carries plain card data
    /// instead of the scene's SutdaCard object.
    /// </summary>
    public void RequestOpenCard(SutdaCard _card)
    {
        OpenCardRequest request = new OpenCardRequest();
        request.card = new Card()
        {
            month = _card.month,
            pattern = _card.pattern,
            isOpened = _card.isOpened
        };
        request.pos = cSingleton<GlobalManager>.instance.myPlayerPos;
        request.roomId = cSingleton<GlobalManager>.instance.user.roomId;

        Dictionary<byte, object> parameters = OpenCardRequestParameters.GetParameters(request);

        cSingleton<ClientPeer>.instance.SendOperation(OperationCode.OpenCard, parameters);
    }

    /// <summary>
    /// On SUCCESS the opened card is looked up in the seat's hand by Equals and flagged as opened.
    /// The local player then gets the first-card selection, the selector closes and the genealogy
    /// view and effect refresh; any other seat gets OtherUserfirstCardSelected. A seat missing from
    /// playersCardsDic changes nothing.
    /// </summary>
    void OnOpenCardResponse(Dictionary<byte, object> parameters)
    {
        OpenCardResponse response = OpenCardResponseParameters.GetResponse(parameters);
        Debug.Log(response.ToString());

        ReceiveManager.VoidDelegate voidAction = delegate ()
        {
            switch (response.result)
            {
                case OperationResult.SUCCESS:
                    if (cSingleton<GlobalManager>.instance.playersCardsDic.ContainsKey(response.pos))
                    {
                        List<SutdaCard> playerCards = cSingleton<GlobalManager>.instance.playersCardsDic[response.pos];
                        SutdaCard card = playerCards.Find((x) => x.Equals(response.card));
                        card.isOpened = true;

                        if (response.pos == cSingleton<GlobalManager>.instance.myPlayerPos)
                        {
                            cardManager.MyFirstCardSelected(card);
                            firstOpenSelect.Off();

                            genealogyView.MyGenealogy();

                            effectManager.StartGenealogy(cSingleton<GlobalManager>.instance.myPlayerPos);
                        }
                        else
                        {
                            cardManager.OtherUserfirstCardSelected(response.pos, card);
                        }
                    }
                    Debug.Log("패 오픈 응답");
                    break;

                case OperationResult.FAIL:
                    Debug.Log(response.message);
                    break;
            }
        };

        cSingleton<ReceiveManager>.instance.SetReceiveAction(voidAction);
    }
    #endregion

    #region REMATCH
    /// <summary>
    /// Plays the tie or four-nine effect, waits two seconds, and then opens the rematch popup only
    /// when rematchTimeLimit is above 1.
    /// </summary>
    IEnumerator CoRematchWait(EndSutdaGameResponse response)
    {
        effectManager.GenealogyEffectTieWin(response.rematch);

        while (true)
        {
            yield return new WaitForSeconds(2f);
            break;
        }
        // 재경기 요청 팝업
        if (response.rematchTimeLimit > 1)
        {
            // Half the pot is stored as halfBettingMoney so OnJoinRematchResponse can animate the
            // rejoin chips later. For example, a pot of 10001 gives 5000.
            long CurrentBettingHalf = cSingleton<GlobalManager>.instance.bettingMoney / 2;
            cSingleton<GlobalManager>.instance.halfBettingMoney = CurrentBettingHalf;

            InGameUserSlot slot = inGameUserSlots[GetClientSlot(cSingleton<GlobalManager>.instance.myPlayerPos)];

            if (slot.inGamePlayer.isPlaying && slot.inGamePlayer.isDie) // 나 자신이 죽었고, 참여중일때
            {
                // The rejoin offer is marked affordable only when half the pot is strictly below
                // the player's gold. With half at 5000, gold of 5001 passes true and gold of 5000
                // passes false.
                if (CurrentBettingHalf < cSingleton<GlobalManager>.instance.playersDic[cSingleton<GlobalManager>.instance.myPlayerPos].gold)
                {
                    rematchPopup.Go(CurrentBettingHalf, response.rematchTimeLimit, true);
                }
                else
                {
                    rematchPopup.Go(CurrentBettingHalf, response.rematchTimeLimit, false);
                }
            }
            else
            {
                // Players who did not fold, or who are not in the hand, get the popup without a
                // cost or time limit.
                rematchPopup.Go();
            }
        }

        yield return null;
    }
    #endregion

    #region EndSutdaGame
    /// <summary>
    /// Stores the rematch state, clears the turn highlight and stops the timers of scored seats. A
    /// TIE or FOUR_NINE result leads only to the rematch coroutine, with no results screen and no
    /// reset. Any other result ends the local last-card action if the local player scored, updates
    /// gold, disables betting, prints the results, plays the victory effect, records the next first
    /// seat and schedules the reset.
    /// </summary>
    void OnEndSutdaGameResponse(Dictionary<byte, object> parameters)
    {
        EndSutdaGameResponse response = EndSutdaGameResponseParameters.GetResponse(parameters);
        Debug.Log(response.ToString());

        ReceiveManager.VoidDelegate voidAction = delegate ()
        {
            cSingleton<GlobalManager>.instance.rematch = response.rematch;
            CurrentSlotsInit();

            foreach (KeyValuePair<PlayerPosition, ScoreInfo> scoreInfo in response.scoreInfoDict)
            {
                inGameUserSlots[GetClientSlot(scoreInfo.Key)].StopTimer();
                
            }


            //REMATCH 파트
            if (response.rematch == RematchState.TIE || response.rematch == RematchState.FOUR_NINE)
            {
                StartCoroutine(CoRematchWait(response));
            }
            else
            {
                if (response.scoreInfoDict.ContainsKey(cSingleton<GlobalManager>.instance.myPlayerPos))
                {
                    cardManager.lastCardOpenAction3.EndLastCardAction();
                }

                foreach (KeyValuePair<PlayerPosition, ScoreInfo> scoreInfo in response.scoreInfoDict)
                {
                    if (cSingleton<GlobalManager>.instance.playersDic.ContainsKey(scoreInfo.Key))
                    {
                        // Gold is written only when the stored player at that seat has the same
                        // nickname as the score entry, so a seat that has since changed hands
                        // keeps its current gold.
                        if (cSingleton<GlobalManager>.instance.playersDic[scoreInfo.Key].nickname == scoreInfo.Value.nickname)
                        {
                            InGameUserSlot inGameUserSlot = inGameUserSlots[GetClientSlot(scoreInfo.Key)];
                            inGameUserSlot.GoldUpdate(scoreInfo.Value.afterGold);
                        }
                    }
                }
                OffActionButton();

                gameResult.GameResultPrint(response);

                effectManager.Victory(response, response.firstPos);
                cSingleton<GlobalManager>.instance.firstPos = response.firstPos;
                StartCoroutine(CoResetGame());
            }
        };

        cSingleton<ReceiveManager>.instance.SetReceiveAction(voidAction);
    }

    /// <summary>
    /// The loop body runs once: after three seconds it sends a reserved leave, or else a reserved
    /// move, with leave taking precedence; two seconds later ResetGame clears the table. The reset
    /// still runs after a request is sent, since leaving or moving happens only when the server's
    /// reply arrives.
    /// </summary>
    IEnumerator CoResetGame()
    {
        bool isDone = false;

        while (!isDone)
        {
            yield return new WaitForSeconds(3.0f);

            if (cSingleton<GlobalManager>.instance.isLeaveRoom)
            {
                RequestLeaveRoom();
            }
            else if (cSingleton<GlobalManager>.instance.isMoveRoom)
            {
                RequestMoveRoom();
            }


            yield return new WaitForSeconds(2f);

            isDone = true;
        }
        ResetGame();
        yield return null;
    }
    #endregion

    #region StartBetting
    /// <summary>
    /// Sets up the first turn of betting. If the first seat is the local player, the returned
    /// actions are enabled and the timer runs on slot 0, which GetClientSlot gives for the local
    /// seat. In both cases the turn highlight, stored firstPos and first-player marker move to that
    /// seat.
    /// </summary>
    void OnStartBettingResponse(Dictionary<byte, object> parameters)
    {
        StartBettingResponse response = StartBettingResponseParameters.GetResponse(parameters);
        Debug.Log(response.ToString());

        ReceiveManager.VoidDelegate voidAction = delegate ()
        {
            if (response.firstPos == cSingleton<GlobalManager>.instance.myPlayerPos)
            {
                SetBettingController(response.actionList);
                inGameUserSlots[0].SetTimer(response.timelimit);
            }
            else
            {
                inGameUserSlots[GetClientSlot(response.firstPos)].SetTimer(response.timelimit);
            }

            CurrentSlot(response.firstPos);

            cSingleton<GlobalManager>.instance.firstPos = response.firstPos;

            SelectFirst(response.firstPos);

            // Godori plays the open-position animation on every other seat holding cards and
            // leaves the local slot alone; other modes play AniMoveRight on every seat with cards,
            // including the local one.
            if (cSingleton<GlobalManager>.instance.gameMode == GameMode.GODORI)
            {
                foreach (KeyValuePair<PlayerPosition, List<SutdaCard>> playersCards in cSingleton<GlobalManager>.instance.playersCardsDic)
                {
                    if (playersCards.Key != cSingleton<GlobalManager>.instance.myPlayerPos)
                    {
                        inGameUserSlots[GetClientSlot(playersCards.Key)].StartAnimation("AniOpenPos3_Godori", 1f);
                    }
                }
            }
            else
            {
                foreach (KeyValuePair<PlayerPosition, List<SutdaCard>> playersCards in cSingleton<GlobalManager>.instance.playersCardsDic)
                {
                    inGameUserSlots[GetClientSlot(playersCards.Key)].StartAnimation("AniMoveRight", 1f);
                }
            }
        };

        cSingleton<ReceiveManager>.instance.SetReceiveAction(voidAction);
    }
    #endregion

    #region Betting
    /// <summary>
    /// Sends the chosen action for this seat. The button handler disables every betting button
    /// right after calling this, so a second click cannot send another action before the reply.
    /// </summary>
    public void RequestBetting(BettingAction _action)
    {
        BettingRequest request = new BettingRequest();
        request.roomId = cSingleton<GlobalManager>.instance.user.roomId;
        request.pos = cSingleton<GlobalManager>.instance.myPlayerPos;
        request.action = _action;
        Debug.Log(request.ToString());
        Dictionary<byte, object> parameters = BettingRequestParameters.GetParameters(request);

        cSingleton<ClientPeer>.instance.SendOperation(OperationCode.Betting, parameters);
    }

    /// <summary>
    /// A SUCCESS updates the seat that acted and then hands the turn on. A fold marks the seat as
    /// dead; any other action applies limit markers and chip motion. In every case the seat's
    /// action animation plays, its timer stops, gold and pot labels update, and the loss amount is
    /// recorded before the next turn is set up.
    /// </summary>
    void OnBettingResponse(Dictionary<byte, object> parameters)
    {
        BettingResponse response = BettingResponseParameters.GetResponse(parameters);
        Debug.Log(response.ToString());

        ReceiveManager.VoidDelegate voidAction = delegate ()
        {
            switch (response.result)
            {
                case OperationResult.SUCCESS:
                    cSingleton<SoundManager>.instance.BettingSound(response.action);
                    // 죽었을 경우
                    if (response.action == BettingAction.DIE)
                    {
                        inGameUserSlots[GetClientSlot(response.pos)].Die(response.pos);

                        if (response.pos == cSingleton<GlobalManager>.instance.myPlayerPos)
                        {
                            // When the local player folds during the last-card reveal, that reveal
                            // is ended with its true argument and the betting buttons go off.
                            OffActionButton();

                            // 내 마지막 오픈 카드 도중 Die 할시 
                            if (cSingleton<GlobalManager>.instance.isLastCardOpenAction)
                            {
                                Debug.Log("Betting -> Card Open (Cancel)");
                                cardManager.lastCardOpenAction3.EndLastCardAction(true);
                            }
                        }
                    }
                    // 죽지 않았을 경우
                    else
                    {
                        if (response.pos == cSingleton<GlobalManager>.instance.myPlayerPos)
                        {
                            OffActionButton();

                            // 내 마지막 오픈 카드 도중 Betting 할시 
                            if (cSingleton<GlobalManager>.instance.isLastCardOpenAction)
                            {
                                Debug.Log("Betting -> Card Open");
                                cardManager.lastCardOpenAction3.EndLastCardAction(true);
                            }
                        }

                        // A DAY limit turns the limit marker on and side-betting off, with a popup
                        // for the local player. A GAME limit shows a popup for the local player
                        // and keeps the side-bet marker rule of the no-limit case.
                        if (response.betLimit == BettingLimit.DAY)
                        {
                            inGameUserSlots[GetClientSlot(response.pos)].LimitbattingActive(true);
                            inGameUserSlots[GetClientSlot(response.pos)].SideBettingActive(false);

                            if (response.pos == cSingleton<GlobalManager>.instance.myPlayerPos)
                                cSingleton<GlobalManager>.instance.CreateOneDayLimitMoeny(cameraTrans);
                        }
                        else if (response.betLimit == BettingLimit.GAME)
                        {
                            if (response.pos == cSingleton<GlobalManager>.instance.myPlayerPos)
                            {
                                cSingleton<GlobalManager>.instance.CreateOneGameLimitMoeny(cameraTrans);
                            }

                            if (response.isSideBetting)
                            {
                                inGameUserSlots[GetClientSlot(response.pos)].SideBettingActive(true);
                            }
                        }
                        else
                        {
                            if (response.isSideBetting)
                            {
                                inGameUserSlots[GetClientSlot(response.pos)].SideBettingActive(true);
                            }
                        }

                        effectManager.MoneyGo(response.bet, inGameUserSlots[GetClientSlot(response.pos)].moneyStartPos.transform.position);
                    }

                    inGameUserSlots[GetClientSlot(response.pos)].skillAction.Go(response.action);

                    inGameUserSlots[GetClientSlot(response.pos)].StopTimer();
                    inGameUserSlots[GetClientSlot(response.pos)].GoldUpdate(response.afterGold);
                    SetBettingInfo(response.totalBet, response.callCost, response.bet);

                    inGameUserSlots[GetClientSlot(response.pos)].SetLossMoney(response.bet);

                    // Every highlight is cleared first; a nextPos of NONE leaves no seat
                    // highlighted and no timer running.
                    CurrentSlotsInit();
                    if (response.nextPos != PlayerPosition.NONE && response.nextPos != cSingleton<GlobalManager>.instance.myPlayerPos)
                    {
                        inGameUserSlots[GetClientSlot(response.nextPos)].SetTimer(response.timelimit);
                        CurrentSlot(response.nextPos);
                    }

                    if (response.nextPos == cSingleton<GlobalManager>.instance.myPlayerPos)
                    {
                        // When the local player has a turn but gold is zero or below, no buttons
                        // are shown and a CALL is sent automatically. Otherwise the timer,
                        // highlight and the server's allowed actions are set up.
                        if (cSingleton<GlobalManager>.instance.playersDic[cSingleton<GlobalManager>.instance.myPlayerPos].gold > 0)
                        { 
                            inGameUserSlots[GetClientSlot(response.nextPos)].SetTimer(response.timelimit);
                            CurrentSlot(response.nextPos);
                            SetBettingController(response.actionList);
                        }
                        else
                        {
                            RequestBetting(BettingAction.CALL);
                        }
                    }

                    break;

                case OperationResult.FAIL:
                    Debug.Log(response.message);
                    break;

                default:
                    break;
            }
        };

        cSingleton<ReceiveManager>.instance.SetReceiveAction(voidAction);
    }
    #endregion

    #region SetSlots
    /// <summary>
    /// Redraws the whole table from GlobalManager: every slot is reinitialized, then each stored
    /// player is seated, then each stored hand is laid out. Folded hands get a closing animation,
    /// and in Godori mode a living hand in a TIE rematch is moved to the rematch card position.
    /// </summary>
    public void SetSlots()
    {
        if (slots)
        {
            foreach (InGameUserSlot inGameUserSlot in inGameUserSlots)
            {
                inGameUserSlot.Init();
            }

            foreach (KeyValuePair<PlayerPosition, SutdaPlayer> player in cSingleton<GlobalManager>.instance.playersDic)
            {
                inGameUserSlots[GetClientSlot(player.Key)].SetPlayer(player.Value, player.Key);
            }

            foreach (KeyValuePair<PlayerPosition, List<SutdaCard>> playersCards in cSingleton<GlobalManager>.instance.playersCardsDic)
            {
                Debug.Log(cSingleton<GlobalManager>.instance.gameState);
                inGameUserSlots[GetClientSlot(playersCards.Key)].SetCards(playersCards.Value);

                if (inGameUserSlots[GetClientSlot(playersCards.Key)].inGamePlayer.isDie)
                {
                    // In Godori mode both the tie and the non-tie branch play the same folded
                    // animation.
                    if (cSingleton<GlobalManager>.instance.gameMode == GameMode.GODORI)
                    {
                        if (cSingleton<GlobalManager>.instance.rematch == RematchState.TIE)
                        {
                            inGameUserSlots[GetClientSlot(playersCards.Key)].StartAnimation("AniReGameDie_Godori", 10f);
                        }
                        else
                        {
                            inGameUserSlots[GetClientSlot(playersCards.Key)].StartAnimation("AniReGameDie_Godori", 10f);
                        }
                    }
                    else
                    {
                        // In the 3-card mode, a folded hand closes as a two-card hand in a tie or
                        // four-nine rematch, or when it holds only two cards. Otherwise it closes
                        // as a three-card hand.
                        if (cSingleton<GlobalManager>.instance.rematch == RematchState.TIE ||
                            cSingleton<GlobalManager>.instance.rematch == RematchState.FOUR_NINE ||
                            playersCards.Value.Count == 2)
                        {
                            inGameUserSlots[GetClientSlot(playersCards.Key)].StartAnimation("AniCloseAll2Card", 10f);
                        }
                        else
                        {
                            inGameUserSlots[GetClientSlot(playersCards.Key)].StartAnimation("AniCloseAll3Card", 10f);
                        }
                    }
                }
                else
                {
                    if (cSingleton<GlobalManager>.instance.gameMode == GameMode.GODORI)
                    {
                        if (cSingleton<GlobalManager>.instance.rematch == RematchState.TIE)
                        {
                            inGameUserSlots[GetClientSlot(playersCards.Key)].StartAnimation("AniReGameCardPos_Godori", 1f);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Empties every slot with LeavePlayer, whatever seat it held.
    /// </summary>
    void InitSlots()
    {
        foreach (InGameUserSlot inGameUserSlot in inGameUserSlots)
        {
            inGameUserSlot.LeavePlayer();
        }
    }

    /// <summary>
    /// Rotates a server position so the local seat becomes index 0 and the others follow in
    /// position order. With 5 slots and the local player at position 3, position 1 gives -2 + 5 = 3
    /// and position 4 gives 1. Only one wrap is added, so positions are expected to differ by less
    /// than the slot count.
    /// </summary>
    public int GetClientSlot(PlayerPosition ppos)
    {
        int posI = (int)ppos;
        int myPosI = (int)cSingleton<GlobalManager>.instance.myPlayerPos;
        int slotIndex = posI - myPosI;

        if (slotIndex < 0)
            slotIndex += inGameUserSlots.Length;

        return slotIndex;
    }

    /// <summary>
    /// Counts orderindex seats on from the first player's slot, with one wrap. With 5 slots, the
    /// first player at slot 3 and orderindex 4, the result is 7 - 5 = 2.
    /// </summary>
    public int GetFirstStandardSlotIndex(int orderindex)
    {
        int firstStandardSlotIndex = GetClientSlot(cSingleton<GlobalManager>.instance.firstPos);
        firstStandardSlotIndex += orderindex;

        if (firstStandardSlotIndex >= inGameUserSlots.Length)
            firstStandardSlotIndex -= inGameUserSlots.Length;

        return firstStandardSlotIndex;
    }

    /// <summary>
    /// Counts index seats on from firstPos, or from firstOpenPos when given, and keeps the result
    /// in 1..Length. With 5 slots, starting at 3 with index 2 gives 5, then 0 after the first wrap,
    /// then 5 again after the second; starting at 4 with index 3 gives 2.
    /// </summary>
    public PlayerPosition GetFirstStandardPos(int index, PlayerPosition firstOpenPos = PlayerPosition.NONE)   
    {
        int posIndex = 0;
        int startPos = (int)cSingleton<GlobalManager>.instance.firstPos;
        if (firstOpenPos != PlayerPosition.NONE)
        {
            startPos = (int)firstOpenPos;
        }

        posIndex = startPos + index;

        if (posIndex >= inGameUserSlots.Length)
            posIndex -= inGameUserSlots.Length;

        if (posIndex <= 0) 
            posIndex += inGameUserSlots.Length;

        return (PlayerPosition)posIndex;
    }

    /// <summary>
    /// Draws the room right after a successful room info reply: slots first, then the ready
    /// request, then the stored pot labels. The JoinPlayerInfo handler is registered only now, so
    /// arrivals can be placed into slots that are already drawn. Event backgrounds, the second
    /// jackpot effect and banners follow, and the loading overlay closes after two seconds.
    /// </summary>
    void RoomDrawData()
    {
        SetSlots();
        RequestReadyForGame();

        SetBettingInfo(cSingleton<GlobalManager>.instance.bettingMoney, cSingleton<GlobalManager>.instance.callCost);

        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(OperationCode.JoinPlayerInfo, OnReceiveJoinPlayerInfoResponse);

        // Outside a running deal, a JANGSA event in NONE mode switches straight to the event
        // background after rebuilding the base tables and view.
        if (cSingleton<GlobalManager>.instance.gameMode == GameMode.NONE)
        {
            if (cSingleton<GlobalManager>.instance.inGameEventDict.ContainsKey(GameEventKind.JANGSA))
            {
                Genealogy.Init();
                genealogyView.Init();
                genealogyView.GenealogyViewReset();

                objBackground.SetActive(false);
                objBackgroundEvent.SetActive(true);
            }
        }

        if (cSingleton<GlobalManager>.instance.inGameEventDict.ContainsKey(GameEventKind.JACKPOT2))
        {
            jackpot2Effect.OnJackPot2Effect();
        }

        bannerController.ClearBanner();

        foreach (var item in cSingleton<GlobalManager>.instance.inGameEventDict)
        {
            bannerController.Add(this, item);
        }
        if (bannerController.gameObject.activeSelf)
        {
            bannerController.Init(this);
        }
        StartCoroutine(CoLoadingScreenClose(2f));
    }

    /// <summary>
    /// Waits the given number of seconds once, hides the loading overlay and ends.
    /// </summary>
    IEnumerator CoLoadingScreenClose(float time)
    {
        bool loop = true;

        while (loop)
        {
            yield return new WaitForSeconds(time);

            objLoading.SetActive(false);
            loop = false;
            break;
        }
    }
    #endregion

    #region Update
    /// <summary>
    /// Called from the deal handler after GlobalManager has applied the new game. It refreshes the
    /// pot label from the stored pot before taking the ante from each dealt player's gold.
    /// </summary>
    void MoneyUpdate()
    {
        lbAllBettingMoney.text = Utility.GetMoneyString(cSingleton<GlobalManager>.instance.bettingMoney) + " 골드";
        // Splits the pot evenly as the ante of each player dealt in, using integer division. A pot
        // of 1000 with 3 players takes 333 from each, and the remainder is never deducted. A player
        // who sits waiting pays nothing.
        long AnteMoney = cSingleton<GlobalManager>.instance.bettingMoney / cSingleton<GlobalManager>.instance.playersCardsDic.Count;

        foreach (KeyValuePair<PlayerPosition, SutdaPlayer> player in cSingleton<GlobalManager>.instance.playersDic)
        {
            if (!cSingleton<GlobalManager>.instance.playersCardsDic.ContainsKey(player.Key))
                continue;
            // The deduction changes the gold held in playersDic directly, and the slot label is
            // then refreshed from that new value.
            player.Value.gold -= AnteMoney;

            InGameUserSlot slot = inGameUserSlots[GetClientSlot(player.Key)];
            slot.GoldUpdate(player.Value.gold);
        }
    }

    /// <summary>
    /// Enables only the buttons whose beAction appears in the server's list; buttons left out keep
    /// their current state, so callers switch all of them off beforehand through OffActionButton.
    /// </summary>
    void SetBettingController(List<BettingAction> actionList)
    {
        foreach (BettingAction action in actionList)
        {
            var item = System.Array.Find<BtnBettingAction>(btnBettingAction, x => x.beAction == action);
            item.SetActive(true);
        }
    }

    /// <summary>
    /// Disables every betting button; SetActive(false) also shows its back face and turns off click
    /// handling.
    /// </summary>
    public void OffActionButton()
    {
        foreach (var item in btnBettingAction)
        {
            item.SetActive(false);
        }
    }

    /// <summary>
    /// Serializable so the button, action and face objects can be set per entry in the inspector;
    /// the manager reference is left out of serialization and given in Awake.
    /// </summary>
    [System.Serializable]
    public class BtnBettingAction
    {
        [System.NonSerialized]
        public InGameManager inGameManager;
        public UIButton btn;
        public BettingAction beAction;
        public UISprite front;
        public GameObject back;

        public void Init()
        {
            EventDelegate.Add(btn.onClick, OnClickBettingAction);
        }

        /// <summary>
        /// Plays the button sound, sends this entry's action, hides all betting buttons and stops
        /// the local timer on slot 0. With no manager reference the click only plays the sound.
        /// </summary>
        void OnClickBettingAction()
        {
            cSingleton<SoundManager>.instance.Buttoneffectpaly();

            if (inGameManager)
            {
                inGameManager.RequestBetting(beAction);
                inGameManager.OffActionButton();
                inGameManager.inGameUserSlots[0].StopTimer();
            }
        }

        /// <summary>
        /// Active shows the front sprite, hides the back object and enables the UIButton; inactive
        /// does the reverse.
        /// </summary>
        public void SetActive(bool active)
        {
            front.gameObject.SetActive(active);
            back.SetActive(!active);
            btn.enabled = active;
        }
    }

    /// <summary>
    /// Clears the first-player marker on every slot before showing it on the given seat, so exactly
    /// one marker is shown.
    /// </summary>
    void SelectFirst(PlayerPosition pos)
    {
        int index = GetClientSlot(pos);

        foreach (var item in inGameUserSlots)
        {
            item.firstObj.SetActive(false);
        }

        inGameUserSlots[index].firstObj.SetActive(true);
    }

    /// <summary>
    /// Adds one card per seat to both card maps: the plain Card list and the SutdaCard list. round
    /// takes the hand size after the last seat's append; for example, a third card on two-card
    /// hands makes it 3, and that number picks both the deal step and the card object index.
    /// </summary>
    void OnAddedCardResponse(Dictionary<byte, object> parameters)
    {
        AddedCardResponse response = AddedCardResponseParameters.GetResponse(parameters);
        Debug.Log(response.ToString());

        ReceiveManager.VoidDelegate voidAction = delegate ()
        {
            int round = 0;
            SutdaCard tempSutdaCard = null;
            foreach (KeyValuePair<PlayerPosition, Card> addeCard in response.addedCardDict)
            {
                Card newCard = new Card()
                {
                    month = addeCard.Value.month,
                    pattern = addeCard.Value.pattern,
                    isOpened = addeCard.Value.isOpened
                };

                cSingleton<GlobalManager>.instance.playerCard[addeCard.Key].Add(newCard);
                SutdaCard _sutdaCard = cSingleton<GlobalManager>.instance.GetNewCard(addeCard.Value);
                cSingleton<GlobalManager>.instance.playersCardsDic[addeCard.Key].Add(_sutdaCard);

                // On the final round the local player's new card is kept aside and
                // isLastCardOpenAction is set, so betting replies during the reveal end it through
                // lastCardOpenAction3.
                if (response.isFinalRound && addeCard.Key == cSingleton<GlobalManager>.instance.myPlayerPos)
                {
                    tempSutdaCard = _sutdaCard;
                    cSingleton<GlobalManager>.instance.isLastCardOpenAction = true;
                }

                round = cSingleton<GlobalManager>.instance.playersCardsDic[addeCard.Key].Count;
            }

            // Final round: after the deal, the reveal action starts on the local slot's new card
            // object. Earlier rounds: after the deal, every slot's new card object shows that
            // card's face, and the local genealogy view and effect refresh.
            if (response.isFinalRound)
            {
                cardManager.GiveVoidCard(round, delegate
                {
                    if (tempSutdaCard != null)
                    {
                        cardManager.lastCardOpenAction3.StartLastCardAction(tempSutdaCard, inGameUserSlots[0].GetCardObjByIndex(round));
                    }
                });
            }
            else
            {
                cardManager.GiveVoidCard(round, delegate
                {
                    foreach (KeyValuePair<PlayerPosition, Card> addeCard in response.addedCardDict)
                    {
                        inGameUserSlots[GetClientSlot(addeCard.Key)].GetCardObjByIndex(round).GetComponent<UISprite>().spriteName = Utility.GetCardKey(cSingleton<GlobalManager>.instance.GetNewCard(addeCard.Value));

                        if (addeCard.Key == cSingleton<GlobalManager>.instance.myPlayerPos)
                        {
                            effectManager.StartGenealogy(cSingleton<GlobalManager>.instance.myPlayerPos);
                            genealogyView.MyGenealogy();
                        }
                    }
                });
            }
        };

        cSingleton<ReceiveManager>.instance.SetReceiveAction(voidAction);
    }

    /// <summary>
    /// Sends the chosen cards, then at once shows the local genealogy effect built from the same
    /// cards, without waiting for the server's reply.
    /// </summary>
    public void RequestSelectGenealogy(List<Card> _cardList)
    {
        SelectGenealogyRequest request = new SelectGenealogyRequest();
        request.roomId = cSingleton<GlobalManager>.instance.user.roomId;
        request.pos = cSingleton<GlobalManager>.instance.myPlayerPos;
        request.cardList = _cardList;
        Debug.Log(request.ToString());

        Dictionary<byte, object> parameters = SelectGenealogyRequestParameters.GetParameters(request);
        cSingleton<ClientPeer>.instance.SendOperation(OperationCode.SelectGenealogy, parameters);

        
        Dictionary<PlayerPosition, List<SutdaCard>> genealogyList = new Dictionary<PlayerPosition, List<SutdaCard>>();
        List<SutdaCard> cardList = new List<SutdaCard>();
        foreach (var item in _cardList)
        {
            cardList.Add(cSingleton<GlobalManager>.instance.GetNewCard(item));
        }
        genealogyList.Add(cSingleton<GlobalManager>.instance.myPlayerPos, cardList);
        effectManager.StartGenealogy(cSingleton<GlobalManager>.instance.myPlayerPos, genealogyList);
    }

    /// <summary>
    /// Only a SUCCESS for the local seat closes the selection panel; replies for other seats change
    /// nothing here.
    /// </summary>
    void OnSelectGenealogyResponse(Dictionary<byte, object> parameters)
    {
        SelectGenealogyResponse response = SelectGenealogyResponseParameters.GetResponse(parameters);
        Debug.Log(response.ToString());

        ReceiveManager.VoidDelegate voidAction = delegate ()
        {
            switch (response.result)
            {
                case OperationResult.SUCCESS:
                    if (response.pos == cSingleton<GlobalManager>.instance.myPlayerPos)
                    {
                        selectGenealogy.OffSelectGenealogy();
                    }
                    break;

                case OperationResult.FAIL:
                    Debug.Log(response.message);
                    break;
            }
        };

        cSingleton<ReceiveManager>.instance.SetReceiveAction(voidAction);
    }

    /// <summary>
    /// Stores the seat that opens first and the final genealogies, marks each seat with a genealogy
    /// as card-open, records the last seat in opening order still playing, and starts the open-all
    /// animation on the first opener's slot.
    /// </summary>
    void OnOpenCardAllResponse(Dictionary<byte, object> parameters)
    {
        OpenCardAllResponse response = OpenCardAllResponseParameters.GetResponse(parameters);
        Debug.Log(response.ToString());

        ReceiveManager.VoidDelegate voidAction = delegate ()
        {
            cSingleton<GlobalManager>.instance.firstOpenPos = response.firstOpenPos;
            cSingleton<GlobalManager>.instance.SetPlayerGenealogyDict(response.playerGeneaologyDict);

            foreach (KeyValuePair<PlayerPosition, List<SutdaCard>> genealogys in cSingleton<GlobalManager>.instance.playerGenealogyDict)
            {
                int slotIndex = GetClientSlot(genealogys.Key);
                inGameUserSlots[slotIndex].inGamePlayer.isCardOpen = true;
            }

            // lastOpenCardAllUserPos
            for (int i = 4; i >= 0; i--)
            {
                // Walks opening order from offset 4 back to 0 and keeps the first seat found that
                // is still playing and has not folded. The fixed start at 4 covers offsets 0 to 4,
                // five seats in all.
                InGamePlayerInfo pInfo = inGameUserSlots[GetClientSlot(GetFirstStandardPos(i, response.firstOpenPos))].inGamePlayer;
                if (!pInfo.isDie && pInfo.isPlaying)
                {
                    lastOpenCardAllUserPos = pInfo.playerPosition;
                    break;
                }
            }

            inGameUserSlots[GetClientSlot(response.firstOpenPos)].OpenCardAll();
            CurrentSlotsInit();
        };

        cSingleton<ReceiveManager>.instance.SetReceiveAction(voidAction);
    }

    /// <summary>
    /// The selection panel opens only when the local player holds cards and has not folded.
    /// </summary>
    void OnStartSelectGenealogyResponse(Dictionary<byte, object> parameters)
    {
        StartSelectGenealogyResponse response = StartSelectGenealogyResponseParameters.GetResponse(parameters);
        Debug.Log(response.ToString());

        ReceiveManager.VoidDelegate voidAction = delegate ()
        {
            Debug.Log("족보 선택 시작");

            if (cSingleton<GlobalManager>.instance.playersCardsDic.ContainsKey(cSingleton<GlobalManager>.instance.myPlayerPos))
            {
                if(inGameUserSlots[GetClientSlot(cSingleton<GlobalManager>.instance.myPlayerPos)].inGamePlayer.isDie == false)
                {
                    selectGenealogy.OnSelectGenealogy(response.timelimit);
                }
                

            }
        };

        cSingleton<ReceiveManager>.instance.SetReceiveAction(voidAction);
    }

    /// <summary>
    /// Starts a rematch deal. The popup closes, first and current seats update, the card map is
    /// rebuilt from the response, and every slot is reset and moved into rematch position. Betting
    /// starts at the first seat. The local player's second card (index 1, so the hand must hold at
    /// least two cards) goes through the last-card reveal after two deals, and the call cost
    /// returns to zero while the pot stays.
    /// </summary>
    void OnStartRematchGameResponse(Dictionary<byte, object> parameters)
    {
        StartRematchGameResponse response = StartRematchGameResponseParameters.GetResponse(parameters);
        Debug.Log(response.ToString());

        ReceiveManager.VoidDelegate voidAction = delegate ()
        {
            Debug.Log("리 매치 시작");
            rematchPopup.Close();

            cSingleton<GlobalManager>.instance.currentPos = response.firstPos;
            cSingleton<GlobalManager>.instance.firstPos = response.firstPos;
            cSingleton<GlobalManager>.instance.playersCardsDic.Clear();
            cSingleton<GlobalManager>.instance.SetPlayerCardDic(response.playerCardDict);

            foreach (InGameUserSlot ingameUser in inGameUserSlots)
            {
                ingameUser.ResetSlot();
            }

            foreach (KeyValuePair<PlayerPosition, List<Card>> cardDic in response.playerCardDict)
            {
                if (cardDic.Key == cSingleton<GlobalManager>.instance.myPlayerPos)
                {
                    inGameUserSlots[0].StartAnimation("AniReGameCardPos", 1f);
                }
                else
                {
                    if (cSingleton<GlobalManager>.instance.gameMode == GameMode.GODORI)
                    {
                        inGameUserSlots[GetClientSlot(cardDic.Key)].StartAnimation("AniReGameCardPos_Godori", 1f);
                    }
                    else
                    {
                        inGameUserSlots[GetClientSlot(cardDic.Key)].StartAnimation("AniTreeOriginPos", 1f);
                    }
                }
            }

            effectManager.OffGenealogy(PlayerPosition.NONE);

            if (response.firstPos == cSingleton<GlobalManager>.instance.myPlayerPos)
            {
                SetBettingController(response.actionList);
                inGameUserSlots[0].SetTimer(response.timelimit);
            }
            else
            {
                inGameUserSlots[GetClientSlot(response.firstPos)].SetTimer(response.timelimit);
            }

            CurrentSlot(response.firstPos);
            SelectFirst(response.firstPos);

            SutdaCard tempSutdaCard = null;
            if (response.playerCardDict.ContainsKey(cSingleton<GlobalManager>.instance.myPlayerPos))
            {
                tempSutdaCard = cSingleton<GlobalManager>.instance.GetNewCard(response.playerCardDict[cSingleton<GlobalManager>.instance.myPlayerPos][1]);
                cSingleton<GlobalManager>.instance.isLastCardOpenAction = true;
            }

            cardManager.GiveVoidCard(1, delegate
            {
                if (response.playerCardDict.ContainsKey(cSingleton<GlobalManager>.instance.myPlayerPos))
                {
                    inGameUserSlots[0].StartAnimation("AniReGameOpenPos1", 1f);
                }

                cardManager.GiveVoidCard(2, delegate ()
                {
                    if (tempSutdaCard != null)
                    {
                        cardManager.lastCardOpenAction3.StartLastCardAction(tempSutdaCard, inGameUserSlots[0].card2Pos);
                    }
                });
            });

            // Keeps the pot already stored and sets call cost and popup amount to zero.
            SetBettingInfo(cSingleton<GlobalManager>.instance.bettingMoney, 0, 0);
        };

        cSingleton<ReceiveManager>.instance.SetReceiveAction(voidAction);
    }

    /// <summary>
    /// Unlike the other requests, seat and room id come from the caller rather than from
    /// GlobalManager.
    /// </summary>
    public void RequestJoinRematch(bool _agreement, PlayerPosition _pos, int _roomId)
    {
        JoinRematchRequest request = new JoinRematchRequest();
        request.agreement = _agreement;
        request.pos = _pos;
        request.roomId = _roomId;
        Debug.Log(request.ToString());

        Dictionary<byte, object> parameters = JoinRematchRequestParameters.GetParameters(request);

        cSingleton<ClientPeer>.instance.SendOperation(OperationCode.JoinRematch, parameters);
    }

    /// <summary>
    /// Both SUCCESS and FAIL refresh the pot label with zero call cost and reopen the local popup
    /// through Go() when the reply is for the local seat.
    /// </summary>
    void OnJoinRematchResponse(Dictionary<byte, object> parameters)
    {
        JoinRematchResponse response = JoinRematchResponseParameters.GetResponse(parameters);
        Debug.Log(response.ToString());

        ReceiveManager.VoidDelegate voidAction = delegate ()
        {
            switch (response.result)
            {
                case OperationResult.SUCCESS:
                    // Only a player who agreed to join gets the chips and is revived; a seat that
                    // declined stays out of the rematch. Everyone has their gold refreshed.
                    if (response.agreement)
                    {
                        Debug.Log("halfBettingMoney : " + cSingleton<GlobalManager>.instance.halfBettingMoney);
                        effectManager.MoneyGo(cSingleton<GlobalManager>.instance.halfBettingMoney, inGameUserSlots[GetClientSlot(response.pos)].moneyStartPos.transform.position);
                        inGameUserSlots[GetClientSlot(response.pos)].Revival();
                    }
                    inGameUserSlots[GetClientSlot(response.pos)].GoldUpdate(response.afterGold);
                    SetBettingInfo(response.totalBet, 0);

                    if (cSingleton<GlobalManager>.instance.myPlayerPos == response.pos)
                    {
                        rematchPopup.Go();
                    }
                    break;

                case OperationResult.FAIL:

                    if(cSingleton<GlobalManager>.instance.myPlayerPos == response.pos)
                    {
                        rematchPopup.Go();
                    }
                    SetBettingInfo(response.totalBet, 0);
                    break;

                default:
                    break;
            }
        };

        cSingleton<ReceiveManager>.instance.SetReceiveAction(voidAction);
    }

    /// <summary>
    /// Clears the finished hand: card maps, pot, call cost, half pot and time limit are zeroed,
    /// every slot is reset and moved to its origin, and the first marker goes to the stored
    /// firstPos. The event dictionary is then cleared and jackpot and event visuals are turned off.
    /// In NONE mode the normal background and base genealogy tables come back, undoing any JANGSA
    /// setup.
    /// </summary>
    void ResetGame()
    {
        cSingleton<GlobalManager>.instance.playersCardsDic.Clear();
        cSingleton<GlobalManager>.instance.playerCard.Clear();

        cSingleton<GlobalManager>.instance.bettingMoney = 0;
        cSingleton<GlobalManager>.instance.callCost = 0;
        cSingleton<GlobalManager>.instance.halfBettingMoney = 0;
        cSingleton<GlobalManager>.instance.timelimit = 0.0f;

        for (int i = 0; i < inGameUserSlots.Length; i++)
        {
            inGameUserSlots[i].ResetSlot();

            if (cSingleton<GlobalManager>.instance.gameMode == GameMode.GODORI)
            {
                inGameUserSlots[i].StartAnimation("AniGodoriOriginPos", 1f); // godori
            }
            else
            {
                inGameUserSlots[i].StartAnimation("AniTreeOriginPos", 1f); // tree
            }
        }

        // firstPos was stored by the end handler just before the reset was scheduled, so the
        // marker shows who starts the next hand.
        SelectFirst(cSingleton<GlobalManager>.instance.firstPos);
        effectManager.OffGenealogy(PlayerPosition.NONE);
        SetBettingInfo(cSingleton<GlobalManager>.instance.bettingMoney, cSingleton<GlobalManager>.instance.callCost);

        cSingleton<GlobalManager>.instance.inGameEventDict.Clear();

        jackpot2.SetActive(false);
        bannerController.gameObject.SetActive(true);
        jackpot2Effect.OffJackPot2Effect();

        if (cSingleton<GlobalManager>.instance.gameMode == GameMode.NONE)
        {
            objBackground.SetActive(true);
            objBackgroundEvent.SetActive(false);
            Genealogy.Init();
            genealogyView.Init();
            genealogyView.GenealogyViewReset();
        }
    }

    /// <summary>
    /// Clears every highlight before setting one, so only the given seat is highlighted.
    /// </summary>
    void CurrentSlot(PlayerPosition pos)
    {
        CurrentSlotsInit();
        inGameUserSlots[GetClientSlot(pos)].CurrentSlot(true);
    }

    void CurrentSlotsInit()
    {
        foreach (var slot in inGameUserSlots)
        {
            slot.CurrentSlot(false);
        }
    }

    /// <summary>
    /// Walks opening order from the farthest offset down to 1, leaving out the first opener at
    /// offset 0, and opens the first seat found that has a genealogy, has not folded and is marked
    /// card-open.
    /// </summary>
    public void NextFinalOpenAnimation()
    {
        //Inspections Round Cards
        for (int i = inGameUserSlots.Length - 1; i > 0; i--)
        {
            PlayerPosition pos = GetFirstStandardPos(i, cSingleton<GlobalManager>.instance.firstOpenPos);

            if (cSingleton<GlobalManager>.instance.playerGenealogyDict.ContainsKey(pos) 
                && !inGameUserSlots[GetClientSlot(pos)].inGamePlayer.isDie 
                && inGameUserSlots[GetClientSlot(pos)].inGamePlayer.isCardOpen)
            {
                inGameUserSlots[GetClientSlot(pos)].OpenCardAll();
                break;
            }
        }
    }
    #endregion

    #region Jackpot
    /// <summary>
    /// Shows the stored jackpot through GetLongToString; it runs in Awake and whenever a jackpot
    /// event is applied.
    /// </summary>
    void JackpotUpdate()
    {
        jackpot1.text = Utility.GetLongToString(cSingleton<GlobalManager>.instance.jackpot);
    }
    #endregion

    #region InspectConnet
    /// <summary>
    /// Runs every frame from Update. When the connection or network flag reports a problem and no
    /// exit popup exists yet, it sets isGameExitOn so the popup is made once, sets Isconnect back
    /// to true, and shows a one-button popup whose button quits the application.
    /// </summary>
    void InspectConnet()
    {
        if (!cSingleton<GlobalManager>.instance.Isconnect || !cSingleton<GlobalManager>.instance.isNetworkOk)
        {
            if (!cSingleton<GlobalManager>.instance.isGameExitOn)
            {
                cSingleton<GlobalManager>.instance.isGameExitOn = true;
                cSingleton<GlobalManager>.instance.Isconnect = true;
                CommonPopup popup = cSingleton<GlobalManager>.instance.CreatePopup(cameraTrans);
                popup.Init(CommonPopup.PopupType.OneButton, "연결 끊김", "서버와의 연결이 끊어졌습니다.\n네트워크 상태를 확인해주세요.", QuitCommon);
            }
        }
    }

    void QuitCommon()
    {
        Application.Quit();
    }

    void Update()
    {
        InspectConnet();
    }

    /// <summary>
    /// On pause the pause and sound flags flip and the server is told the app went to the
    /// background; on resume the flags flip back and the server is told it returned.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        if (pause) //게임이 background로 들어갈때
        {
            cSingleton<GlobalManager>.instance.isPause = true;
            cSingleton<GlobalManager>.instance.isSound = false;
            // Going to the background reserves leaving the room, unless a leave is already reserved.
            if (!cSingleton<GlobalManager>.instance.isLeaveRoom)
                EventDelegate.Execute(btnLeaveRoom.onClick);
            RequestBackGround(true);
        }
        else if (!pause) // 게임이 background에서 돌아 왔을때
        {
            cSingleton<GlobalManager>.instance.isPause = false;
            cSingleton<GlobalManager>.instance.isSound = true;
            RequestBackGround(false);
        }
    }

    /// <summary>
    /// Reports the foreground or background state of this seat in the stored room.
    /// </summary>
    void RequestBackGround(bool background)
    {
        ReportBackgroundRequest request = new ReportBackgroundRequest();
        request.roomId = cSingleton<GlobalManager>.instance.user.roomId;
        request.pos = cSingleton<GlobalManager>.instance.myPlayerPos;
        request.isBackground = background;

        Dictionary<byte, object> parameters = ReportBackgroundRequestParameters.GetParameters(request);
        cSingleton<ClientPeer>.instance.SendOperation(OperationCode.ReportBackground, parameters);
    }

    /// <summary>
    /// The reply only logs its result; neither success nor failure changes game state.
    /// </summary>
    void OnReceiveBackgroundResponse(Dictionary<byte, object> parameters)
    {
        ReportBackgroundResponse response = ReportBackgroundResponseParameters.GetResponse(parameters);
        Debug.Log(response.ToString());

        ReceiveManager.VoidDelegate voidAction = delegate ()
        {
            switch (response.result)
            {
                case OperationResult.SUCCESS:
                    Debug.Log("백그라운드 응답 성공");
                    break;

                case OperationResult.FAIL:
                    Debug.Log("백그라운드 응답 실패");
                    break;
            }
        };

        cSingleton<ReceiveManager>.instance.SetReceiveAction(voidAction);
    }
    #endregion
}
