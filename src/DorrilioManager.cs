/*
 * Every handler here parses its reply and logs it at once, and only the queued action touches
 * panels or the wallet. The gift box is the one flow with state shared across calls: the Giftbox
 * reply stores giftArray and may open the popup, the popup's confirm sends the gift numbers, and
 * the GetGift reply finds each returned number in giftArray to learn what to add. Mail read and
 * delete replies carry only mail numbers, so the mail panel is searched by number rather than
 * rebuilt.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 로비의 도리리오 패널(우편함, 선물함, 랭킹, 전적, 설정)을 여는 곳입니다. Each lobby button opens its
/// panel and asks the server for its data; each reply is queued through ReceiveManager, as the
/// lobby's own handlers are, and handed to the panel.
/// </summary>
public class DorrilioManager : MonoBehaviour
{
    /// <summary>
    /// Supplies the lobby buttons wired in Start, the camera transform every popup here is created
    /// under, and the gold, dia and talisman widgets refreshed after gifts arrive.
    /// </summary>
    public LobbyManager lobbyManager;
    public DorrilioMailPanel MailPanel;
    public DorrilioRankingPanel RankingPanel;
    public DorrilioRecordPanel RecordPanel;
    public DorrilioSettingPanel SettingPanel;

    /// <summary>
    /// The gift box from the last Giftbox reply; GetGift replies are applied from it.
    /// </summary>
    private GiftInfo[] giftArray = new GiftInfo[0];
    /// <summary>
    /// Set by the gift button, so the reply to its request opens the list; a reload after an
    /// attendance check or a coupon only keeps the list.
    /// </summary>
    private bool isGiftOpen = false;

    /// <summary>
    /// Registered in Start, after LobbyManager.Awake has cleared the earlier scene's handlers.
    /// </summary>
    void Start()
    {
        // One handler per operation code; each reply is handled only by the method registered
        // here, so a new operation needs both a registration and a handler.
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(OperationCode.RoomPlayerCnt, OnReceiveRoomPlayerCnt);
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(OperationCode.Mailbox, OnReceiveMailbox);
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(OperationCode.ReadMail, OnReceiveReadMail);
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(OperationCode.DeleteMail, OnReceiveDeleteMail);
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(OperationCode.Giftbox, OnReceiveGiftbox);
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(OperationCode.GetGift, OnReceiveGetGift);
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(OperationCode.Ranking, OnReceiveRanking);
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(OperationCode.Score, OnReceiveScore);
        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(OperationCode.UseCoupon, OnReceiveUseCoupon);

        EventDelegate.Add(lobbyManager.btnPost.onClick, delegate ()
        {
            // The panel is shown before the request, so the reply fills a panel that is already
            // open.
            MailPanel.LargetMail.SetActive(true);
            MailPanel.RequestMailBox();
        });
        EventDelegate.Add(lobbyManager.btnGift.onClick, delegate ()
        {
            // Set before the request; OnReceiveGiftbox clears it only on a successful reply, when
            // it opens the popup.
            isGiftOpen = true;
            RequsetGiftBox();
        });
        EventDelegate.Add(lobbyManager.btnRanking.onClick, delegate ()
        {
            cSingleton<SoundManager>.instance.Buttoneffectpaly();
            RankingPanel.RankingLarge.SetActive(true);
            // The kind comes from whichever tab is on at the moment, so reopening the panel asks
            // again for the tab last viewed.
            RequestRanking(RankingPanel.What_Active_RankingToggle());
        });
        // Each ranking tab asks for its own kind when it is switched on. The kind is not read back
        // from the tabs' shown objects: the tab's own UIToggledObjects may update them after this.
        RankingKind[] kinds = { RankingKind.BEST_OWN_GOLD, RankingKind.BEST_WIN_GOLD, RankingKind.HOOLA_CNT };
        // Paired with kinds by index: tabs[1] (Ranking2) asks for kinds[1], BEST_WIN_GOLD. Both
        // arrays must keep the same length and order.
        UIToggledObjects[] tabs = { RankingPanel.Ranking1, RankingPanel.Ranking2, RankingPanel.Ranking3 };
        for (int i = 0; i < tabs.Length; i++)
        {
            UIToggle toggle = tabs[i].GetComponent<UIToggle>();
            // Copied into locals so each delegate captures its own toggle and kind; capturing i
            // would leave every delegate reading 3 after the loop and indexing past the array.
            RankingKind kind = kinds[i];
            EventDelegate.Add(toggle.onChange, delegate ()
            {
                // onChange also fires on the tab being switched off, so one tab switch sends only
                // the new tab's request, not two.
                if (toggle.value)
                {
                    RequestRanking(kind);
                }
            });
        }
        EventDelegate.Add(lobbyManager.btnRecord.onClick, delegate ()
        {
            cSingleton<SoundManager>.instance.Buttoneffectpaly();
            RecordPanel.LargeRecord.SetActive(true);
            RequestScore();
        });
        EventDelegate.Add(lobbyManager.btnOption.onClick, delegate ()
        {
            cSingleton<SoundManager>.instance.Buttoneffectpaly();
            SettingPanel.LargeSetting.SetActive(true);
        });
    }

    /// <summary>
    /// 도리리오 패널을 모두 닫습니다. Called before the shop opens from the top bar.
    /// </summary>
    public void DorrilioPanel()
    {
        // Hides the panels only; no request is sent or cancelled, so a reply still arriving later
        // fills its hidden panel.
        MailPanel.LargetMail.SetActive(false);
        RankingPanel.RankingLarge.SetActive(false);
        RecordPanel.LargeRecord.SetActive(false);
        SettingPanel.LargeSetting.SetActive(false);
    }

    #region 방 현황
    public void RequestRoomPlayerCnt()
    {
        RoomPlayerCountRequest request = new RoomPlayerCountRequest()
        {
            userId = cSingleton<GlobalManager>.instance.user.userId,
        };

        Dictionary<byte, object> parameters = RoomPlayerCountRequestParameters.GetParameters(request);
        cSingleton<ClientPeer>.instance.SendOperation(OperationCode.RoomPlayerCnt, parameters);
    }

    /// <summary>
    /// No lobby widget shows the room populations, so the reply is only logged.
    /// </summary>
    private void OnReceiveRoomPlayerCnt(Dictionary<byte, object> parameters)
    {
        RoomPlayerCountResponse response = RoomPlayerCountResponseParameters.GetResponse(parameters);
        // The reply is parsed and logged but never queued to ReceiveManager.
        Debug.Log(response.ToString());
    }
    #endregion

    #region 우편함
    private void OnReceiveMailbox(Dictionary<byte, object> parameters)
    {
        MailboxResponse response = MailboxResponseParameters.GetResponse(parameters);
        Debug.Log(response.ToString());

        cSingleton<ReceiveManager>.instance.SetReceiveAction(() =>
        {
            // A failed reply changes nothing, so the earlier list stays on screen.
            if (response.result == OperationResult.SUCCESS)
            {
                // Cleared first so slots left over from a longer earlier list do not stay filled
                // beside the new mails.
                MailPanel.ResetMailBox();
                MailPanel.SetMailBox(response.mailArray);
            }
        });
    }

    private void OnReceiveReadMail(Dictionary<byte, object> parameters)
    {
        ReadMailResponse response = ReadMailResponseParameters.GetResponse(parameters);
        Debug.Log(response.ToString());

        cSingleton<ReceiveManager>.instance.SetReceiveAction(() =>
        {
            if (response.result == OperationResult.SUCCESS)
            {
                // Marks the slot with this number as read; until then tapping it sends ReadMail
                // again.
                MailPanel.SearchReadMail(response.mailNo);
            }
        });
    }

    private void OnReceiveDeleteMail(Dictionary<byte, object> parameters)
    {
        DeleteMailResponse response = DeleteMailResponseParameters.GetResponse(parameters);
        Debug.Log(response.ToString());

        cSingleton<ReceiveManager>.instance.SetReceiveAction(() =>
        {
            if (response.result == OperationResult.SUCCESS)
            {
                // One reply can remove several mails; each number is searched for on its own, and
                // a number no slot holds changes nothing.
                foreach (int mailNo in response.mailNoArray)
                {
                    MailPanel.SearchDeleteMail(mailNo);
                }
            }
        });
    }
    #endregion

    #region 선물함
    public void RequsetGiftBox()
    {
        GiftboxRequest request = new GiftboxRequest()
        {
            userId = cSingleton<GlobalManager>.instance.user.userId,
        };

        Dictionary<byte, object> parameters = GiftboxRequestParameters.GetParameters(request);
        cSingleton<ClientPeer>.instance.SendOperation(OperationCode.Giftbox, parameters);
    }

    private void OnReceiveGiftbox(Dictionary<byte, object> parameters)
    {
        GiftboxResponse response = GiftboxResponseParameters.GetResponse(parameters);
        Debug.Log(response.ToString());

        cSingleton<ReceiveManager>.instance.SetReceiveAction(() =>
        {
            // A failure keeps the previous giftArray and leaves isGiftOpen as it was, so a set
            // flag still opens the popup on the next successful reply.
            if (response.result != OperationResult.SUCCESS)
            {
                return;
            }
            // Replaced whole; OnReceiveGetGift later reads amounts from this array, not from the
            // popup.
            giftArray = response.giftArray;

            if (isGiftOpen)
            {
                // Cleared before the popup so a later reload, such as after a coupon, only
                // refreshes giftArray.
                isGiftOpen = false;
                GiftBoxPopup();
            }
        });
    }

    /// <summary>
    /// 선물 목록을 보여주고, 확인을 누르면 모두 받습니다.
    /// </summary>
    private void GiftBoxPopup()
    {
        // The gift button hid the top widgets as the other panel buttons do; the popup sits over
        // the lobby, so they come back at once.
        lobbyManager.TopWidgetAllActive();
        CommonPopup popup = cSingleton<GlobalManager>.instance.CreatePopup(lobbyManager.cameraTrans);
        // An empty box gets a one-button notice and no GetGift request can follow.
        if (giftArray.Length == 0)
        {
            popup.Init(CommonPopup.PopupType.OneButton, "선물함", "받을 선물이 없습니다.", null);
            return;
        }

        string text = string.Empty;
        // The confirm closure keeps this array, so it sends the numbers shown even if giftArray is
        // replaced before the button is pressed.
        int[] giftNoArray = new int[giftArray.Length];
        for (int i = 0; i < giftArray.Length; i++)
        {
            giftNoArray[i] = giftArray[i].giftNo;
            // Each line reads content, the item kind's name from itemKindbyNameEndKey, then the
            // amount formatted by GetMoneyString; an item kind missing from that dictionary throws
            // here.
            text += string.Format("{0} : {1} {2}\n", giftArray[i].content, cSingleton<GlobalManager>.instance.itemKindbyNameEndKey[giftArray[i].itemKind].Key, Utility.GetMoneyString(giftArray[i].itemCnt, true));
        }

        popup.Init(CommonPopup.PopupType.TwoButton, "선물함", text + "모두 받으시겠습니까?", () =>
        {
            // Runs only on the confirm button; the other button sends nothing and the gifts stay
            // in the box.
            RequestGetGift(giftNoArray);
        });
    }

    private void RequestGetGift(int[] giftNoArray)
    {
        GetGiftRequest request = new GetGiftRequest()
        {
            userId = cSingleton<GlobalManager>.instance.user.userId,
            giftNoArray = giftNoArray,
        };

        Dictionary<byte, object> parameters = GetGiftRequestParameters.GetParameters(request);
        cSingleton<ClientPeer>.instance.SendOperation(OperationCode.GetGift, parameters);
    }

    /// <summary>
    /// Adds each received gift to the wallet, as the shop's BuyItem reply adds what was bought.
    /// </summary>
    private void OnReceiveGetGift(Dictionary<byte, object> parameters)
    {
        GetGiftResponse response = GetGiftResponseParameters.GetResponse(parameters);
        Debug.Log(response.ToString());

        cSingleton<ReceiveManager>.instance.SetReceiveAction(() =>
        {
            if (response.result != OperationResult.SUCCESS)
            {
                // The wallet is left untouched on failure.
                cSingleton<GlobalManager>.instance.CreatePopup(lobbyManager.cameraTrans).Init(CommonPopup.PopupType.OneButton, "선물 받기 실패", "받을 수 있는 선물이 없습니다.", null);
                return;
            }

            GlobalManager.User user = cSingleton<GlobalManager>.instance.user;
            // Only numbers the server returns are added, each looked up in giftArray; a returned
            // number absent from giftArray adds nothing.
            foreach (int giftNo in response.giftNoArray)
            {
                foreach (GiftInfo gift in giftArray)
                {
                    if (gift.giftNo != giftNo)
                    {
                        continue;
                    }
                    // DIA and FREE_DIA both add to dia; counters take itemCnt cast to int; a kind
                    // not listed here is accepted by the server but changes no local value.
                    switch (gift.itemKind)
                    {
                        case ItemKind.GOLD:
                            user.gold += gift.itemCnt;
                            break;
                        case ItemKind.DIA:
                        case ItemKind.FREE_DIA:
                            user.dia += gift.itemCnt;
                            break;
                        case ItemKind.SCORE_RESET:
                            user.scoreResetCnt += (int)gift.itemCnt;
                            // The profile panel is refreshed right after its counter changes, once
                            // per matching gift.
                            lobbyManager.profileSetting.ScoreReset();
                            break;
                        case ItemKind.NICKNAME_CHANGE:
                            user.nickChangeCnt += (int)gift.itemCnt;
                            lobbyManager.profileSetting.NicknameChange();
                            break;
                        case ItemKind.DOUBLE_TALISMAN:
                            user.doubleTalismanCnt += (int)gift.itemCnt;
                            break;
                    }
                }
            }
            // The widgets are refreshed once after all gifts are applied, not per gift.
            lobbyManager.GoldUpdate();
            lobbyManager.uiWidget.CashUpdate(user.dia);
            lobbyManager.uiWidget.CharmUpdate(user.doubleTalismanCnt);
            cSingleton<GlobalManager>.instance.CreatePopup(lobbyManager.cameraTrans).Init(CommonPopup.PopupType.OneButton, "선물 받기", "선물을 받았습니다.", null);
        });
    }
    #endregion

    #region 랭킹
    private void RequestRanking(RankingKind kind)
    {
        RankingRequest request = new RankingRequest()
        {
            userId = cSingleton<GlobalManager>.instance.user.userId,
            kind = kind,
        };

        Dictionary<byte, object> parameters = RankingRequestParameters.GetParameters(request);
        cSingleton<ClientPeer>.instance.SendOperation(OperationCode.Ranking, parameters);
    }

    private void OnReceiveRanking(Dictionary<byte, object> parameters)
    {
        RankingResponse response = RankingResponseParameters.GetResponse(parameters);
        Debug.Log(response.ToString());

        cSingleton<ReceiveManager>.instance.SetReceiveAction(() =>
        {
            if (response.result == OperationResult.SUCCESS)
            {
                // Cleared first so rows from a previous, longer ranking do not remain.
                RankingPanel.ReSetRankingData();
                // The reply's own kind is used, so if the tab changed before an earlier reply
                // arrived, the panel still labels that data by the kind it belongs to.
                RankingPanel.SetRankingData(response.kind, response.myRank, response.rankArray);
            }
        });
    }
    #endregion

    #region 전적
    private void RequestScore()
    {
        ScoreRequest request = new ScoreRequest()
        {
            userId = cSingleton<GlobalManager>.instance.user.userId,
        };

        Dictionary<byte, object> parameters = ScoreRequestParameters.GetParameters(request);
        cSingleton<ClientPeer>.instance.SendOperation(OperationCode.Score, parameters);
    }

    private void OnReceiveScore(Dictionary<byte, object> parameters)
    {
        ScoreResponse response = ScoreResponseParameters.GetResponse(parameters);
        Debug.Log(response.ToString());

        cSingleton<ReceiveManager>.instance.SetReceiveAction(() =>
        {
            if (response.result == OperationResult.SUCCESS)
            {
                // Unlike the mail and ranking handlers, no reset is called before filling the
                // record panel.
                RecordPanel.RecordInit(response.scoreArray);
            }
        });
    }
    #endregion

    #region 쿠폰
    /// <summary>
    /// A good coupon's reward goes to the gift box, which is reloaded; a refusal shows a popup.
    /// </summary>
    private void OnReceiveUseCoupon(Dictionary<byte, object> parameters)
    {
        UseCouponResponse response = UseCouponResponseParameters.GetResponse(parameters);
        Debug.Log(response.ToString());

        cSingleton<ReceiveManager>.instance.SetReceiveAction(() =>
        {
            // isGiftOpen is normally false here, so the reload only refreshes giftArray and the
            // player opens the box through the gift button.
            if (response.result == OperationResult.SUCCESS)
            {
                cSingleton<GlobalManager>.instance.CreatePopup(lobbyManager.cameraTrans).Init(CommonPopup.PopupType.OneButton, "쿠폰 사용", "쿠폰 보상이 선물함으로 지급되었습니다.", null);
                RequsetGiftBox();
                return;
            }

            // The default text covers every error message other than the two checked below.
            string text = "잘못된 쿠폰 코드입니다.";
            if (response.message == ErrorMessage.ALREADY_USED_CODE)
            {
                text = "이미 사용된 쿠폰 코드입니다.";
            }
            else if (response.message == ErrorMessage.ONLY_ONE_USE)
            {
                text = "한 번만 사용할 수 있는 쿠폰입니다.";
            }
            cSingleton<GlobalManager>.instance.CreatePopup(lobbyManager.cameraTrans).Init(CommonPopup.PopupType.OneButton, "쿠폰 사용 실패", text, null);
        });
    }
    #endregion
}
