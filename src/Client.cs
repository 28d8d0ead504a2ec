using System;
using System.Collections.Generic;

using Debug = UnityEngine.Debug;
using ExitGames.Client.Photon;

/// <summary>
/// Listener for a single PhotonPeer. Photon calls OnEvent, OnOperationResponse, OnStatusChanged and
/// DebugReturn from inside peer.Service(), so here they run on the worker thread started by Run,
/// not on Unity's main thread. Handlers registered in eventNotifier and opNotifier run on that
/// thread too and should not touch Unity objects directly.
/// </summary>
public class Client : IPhotonPeerListener
{
    public PhotonPeer peer;

    /// <summary>
    /// Each Run call creates a new thread. A second Run starts another thread that services the
    /// same peer.
    /// </summary>
    protected System.Threading.Thread thread;
    /// <summary>
    /// Keeps UpdateLoop running. Once it is false, the loop exits after its current Service call
    /// and sleep.
    /// </summary>
    private Boolean threadLoop = false;

    public Client() : base()
    {
        // TCP transport. Passing this makes this instance the listener that receives every
        // callback for the peer.
        peer = new PhotonPeer(this, ConnectionProtocol.Tcp);
    }

    /// <summary>
    /// Set true on StatusCode.Connect and false only on StatusCode.Disconnect; every other status
    /// leaves it unchanged.
    /// </summary>
    public Boolean connected = false;

    public delegate void DISCONNECTNETWORK();
    public delegate void DISCONNETBYSERVER();

    private DISCONNECTNETWORK DisConnectNetwork;
    private DISCONNETBYSERVER DisConnectByServer;

    /// <summary>
    /// One handler per event code. Assigning through the indexer replaces an earlier handler, while
    /// Add with an existing code throws ArgumentException. Codes with no entry are logged and then
    /// dropped.
    /// </summary>
    public Dictionary<EventCode, EventHandler> eventNotifier = new Dictionary<EventCode, EventHandler>();
    /// <summary>
    /// One handler per operation code, with the same replace and Add rules as eventNotifier. A
    /// handler receives only the raw response Parameters.
    /// </summary>
    public Dictionary<OperationCode, OperationHandler> opNotifier = new Dictionary<OperationCode, OperationHandler>();

    private float networkTimer = 0f;

    /// <summary>
    /// Pumps the peer: Service sends queued outgoing commands and dispatches everything received.
    /// The 5 ms sleep caps this at roughly 200 passes per second, so a reply can wait about 5 ms
    /// plus the Service time before its handler runs.
    /// </summary>
    void UpdateLoop()
    {
        while (threadLoop)
        {
            peer.Service();
            System.Threading.Thread.Sleep(5);
        }
    }

    /// <summary>
    /// Only starts the service thread; it does not connect the peer. Call once per Client.
    /// </summary>
    public void Run()
    {
        thread = new System.Threading.Thread(new System.Threading.ThreadStart(UpdateLoop));
        // Must be set before Start, or the new thread could read false and return before servicing
        // anything.
        threadLoop = true;
        thread.Start();
    }

    /// <summary>
    /// Photon also calls this for its own diagnostics. Output looks like "INFO: Connected".
    /// </summary>
    public void DebugReturn(ExitGames.Client.Photon.DebugLevel level, string message)
    {
        Debug.Log(string.Format("{0}: {1}", level, message));
    }

    /// <summary>
    /// Forwards four event codes to eventNotifier, passing only the string found under parameter
    /// key 0.
    /// </summary>
    public void OnEvent(EventData eventData)
    {
        // A code with no EventCode member is logged as its number.
        DebugReturn(ExitGames.Client.Photon.DebugLevel.INFO, ((EventCode)eventData.Code).ToString());

        // This runs before the switch, so every event must carry key 0, including codes the switch
        // ignores. A missing key throws KeyNotFoundException and a non-string value throws
        // InvalidCastException; a null value passes through as null.
        string str = (string)eventData.Parameters[0];

        // Codes other than Flip, Auction, Matching and MatchingStart are logged above and
        // otherwise ignored.
        switch (eventData.Code)
        {
            case (byte)EventCode.Flip:
                {
                    // With no registered handler the event is skipped without error. The same
                    // guard repeats in each case below.
                    if (eventNotifier.ContainsKey(EventCode.Flip))
                    {
                        eventNotifier[EventCode.Flip](str);
                    }
                }
                break;

            case (byte)EventCode.Auction:
                {
                    if (eventNotifier.ContainsKey(EventCode.Auction))
                    {
                        eventNotifier[EventCode.Auction](str);
                    }
                }
                break;

            case (byte)EventCode.Matching:
                {
                    if (eventNotifier.ContainsKey(EventCode.Matching))
                    {
                        eventNotifier[EventCode.Matching](str);
                    }
                }
                break;

            case (byte)EventCode.MatchingStart:
                {
                    if (eventNotifier.ContainsKey(EventCode.MatchingStart))
                    {
                        eventNotifier[EventCode.MatchingStart](str);
                    }
                }
                break;
        }
    }
    /// <summary>
    /// Routes a reply to the handler registered for its OperationCode. Only Parameters is passed
    /// on, so ReturnCode and DebugMessage stay here and a handler must find any result inside the
    /// parameters. An operation code with no case below, or with no registered handler, is logged
    /// and dropped.
    /// </summary>
    public void OnOperationResponse(OperationResponse operationResponse)
    {
        DebugReturn(ExitGames.Client.Photon.DebugLevel.INFO, ((OperationCode)operationResponse.OperationCode).ToString());

        switch (operationResponse.OperationCode)
        {
            // Every case repeats one pattern: look up the handler under the same code and pass
            // Parameters. A new operation needs both a case here and a registration in opNotifier
            // before its replies reach anyone.
            case (byte)OperationCode.LoginStart:
                {
                    if (opNotifier.ContainsKey(OperationCode.LoginStart))
                    {
                        opNotifier[OperationCode.LoginStart](operationResponse.Parameters);
                    }
                }
                break;

            case (byte)OperationCode.Login:
                {
                    if (opNotifier.ContainsKey(OperationCode.Login))
                    {
                        opNotifier[OperationCode.Login](operationResponse.Parameters);
                    }
                }
                break;

            case (byte)OperationCode.NicknameRegister:
                {
                    if (opNotifier.ContainsKey(OperationCode.NicknameRegister))
                    {
                        opNotifier[OperationCode.NicknameRegister](operationResponse.Parameters);
                    }
                }
                break;

            case (byte)OperationCode.UserInfoDetail:
                {
                    if (opNotifier.ContainsKey(OperationCode.UserInfoDetail))
                    {
                        opNotifier[OperationCode.UserInfoDetail](operationResponse.Parameters);
                    }
                }
                break;

            case (byte)OperationCode.CharacterCheck:
                {
                    if (opNotifier.ContainsKey(OperationCode.CharacterCheck))
                    {
                        opNotifier[OperationCode.CharacterCheck](operationResponse.Parameters);
                    }
                }
                break;

            case (byte)OperationCode.CharacterDetail:
                {
                    if (opNotifier.ContainsKey(OperationCode.CharacterDetail))
                    {
                        opNotifier[OperationCode.CharacterDetail](operationResponse.Parameters);
                    }
                }
                break;

            case (byte)OperationCode.RoomPlayerCount:
                {
                    if (opNotifier.ContainsKey(OperationCode.RoomPlayerCount))
                    {
                        opNotifier[OperationCode.RoomPlayerCount](operationResponse.Parameters);
                    }
                }
                break;

            case (byte)OperationCode.JoinRoomStart:
                {
                    if (opNotifier.ContainsKey(OperationCode.JoinRoomStart))
                    {
                        opNotifier[OperationCode.JoinRoomStart](operationResponse.Parameters);
                    }
                }
                break;

            case (byte)OperationCode.JoinRoom:
                {
                    if (opNotifier.ContainsKey(OperationCode.JoinRoom))
                    {
                        opNotifier[OperationCode.JoinRoom](operationResponse.Parameters);
                    }
                }
                break;

            case (byte)OperationCode.RejoinRoom:
                {
                    if (opNotifier.ContainsKey(OperationCode.RejoinRoom))
                    {
                        opNotifier[OperationCode.RejoinRoom](operationResponse.Parameters);
                    }
                }
                break;

            case (byte)OperationCode.RoomInfo:
                {
                    if (opNotifier.ContainsKey(OperationCode.RoomInfo))
                    {
                        opNotifier[OperationCode.RoomInfo](operationResponse.Parameters);
                    }
                }
                break;

            case (byte)OperationCode.RoomMemberJoin:
                {
                    if (opNotifier.ContainsKey(OperationCode.RoomMemberJoin))
                    {
                        opNotifier[OperationCode.RoomMemberJoin](operationResponse.Parameters);
                    }
                }
                break;

            case (byte)OperationCode.RoomMemberRejoin:
                {
                    if (opNotifier.ContainsKey(OperationCode.RoomMemberRejoin))
                    {
                        opNotifier[OperationCode.RoomMemberRejoin](operationResponse.Parameters);
                    }
                }
                break;

            case (byte)OperationCode.LeaveRoomStart:
                {
                    if (opNotifier.ContainsKey(OperationCode.LeaveRoomStart))
                    {
                        opNotifier[OperationCode.LeaveRoomStart](operationResponse.Parameters);
                    }
                }
                break;

            case (byte)OperationCode.LeaveRoom:
                {
                    if (opNotifier.ContainsKey(OperationCode.LeaveRoom))
                    {
                        opNotifier[OperationCode.LeaveRoom](operationResponse.Parameters);
                    }
                }
                break;

            case (byte)OperationCode.MoveRoom:
                {
                    if (opNotifier.ContainsKey(OperationCode.MoveRoom))
                    {
                        opNotifier[OperationCode.MoveRoom](operationResponse.Parameters);
                    }
                }
                break;

            case (byte)OperationCode.ReadyForGame:
                {
                    if (opNotifier.ContainsKey(OperationCode.ReadyForGame))
                    {
                        opNotifier[OperationCode.ReadyForGame](operationResponse.Parameters);
                    }
                }
                break;

            case (byte)OperationCode.SelectBattingCost:
                {
                    if (opNotifier.ContainsKey(OperationCode.SelectBattingCost))
                    {
                        opNotifier[OperationCode.SelectBattingCost](operationResponse.Parameters);
                    }
                }
                break;

            case (byte)OperationCode.ConfirmCompleteAuction:
                {
                    if (opNotifier.ContainsKey(OperationCode.ConfirmCompleteAuction))
                    {
                        opNotifier[OperationCode.ConfirmCompleteAuction](operationResponse.Parameters);
                    }
                }
                break;

            case (byte)OperationCode.SelectAuctionCost:
                {
                    if (opNotifier.ContainsKey(OperationCode.SelectAuctionCost))
                    {
                        opNotifier[OperationCode.SelectAuctionCost](operationResponse.Parameters);
                    }
                }
                break;

            case (byte)OperationCode.ConfirmGameResult:
                {
                    if (opNotifier.ContainsKey(OperationCode.ConfirmGameResult))
                    {
                        opNotifier[OperationCode.ConfirmGameResult](operationResponse.Parameters);
                    }
                }
                break;

            case (byte)OperationCode.AllInSignal:
                {
                    if (opNotifier.ContainsKey(OperationCode.AllInSignal))
                    {
                        opNotifier[OperationCode.AllInSignal](operationResponse.Parameters);
                    }
                }
                break;

            case (byte)OperationCode.Rematch:
                {
                    if (opNotifier.ContainsKey(OperationCode.Rematch))
                    {
                        opNotifier[OperationCode.Rematch](operationResponse.Parameters);
                    }
                }
                break;

            case (byte)OperationCode.PlayerDeadCheck:
                {
                    if (opNotifier.ContainsKey(OperationCode.PlayerDeadCheck))
                    {
                        opNotifier[OperationCode.PlayerDeadCheck](operationResponse.Parameters);
                    }
                }
                break;

            case (byte)OperationCode.GameCancelCheck:
                {
                    if (opNotifier.ContainsKey(OperationCode.GameCancelCheck))
                    {
                        opNotifier[OperationCode.GameCancelCheck](operationResponse.Parameters);
                    }
                }
                break;

            case (byte)OperationCode.LeaveRoomOnGame:
                {
                    if (opNotifier.ContainsKey(OperationCode.LeaveRoomOnGame))
                    {
                        opNotifier[OperationCode.LeaveRoomOnGame](operationResponse.Parameters);
                    }
                }
                break;

            case (byte)OperationCode.CheckOption:
                {
                    if (opNotifier.ContainsKey(OperationCode.CheckOption))
                    {
                        opNotifier[OperationCode.CheckOption](operationResponse.Parameters);
                    }
                }
                break;

            case (byte)OperationCode.ChangeOption:
                {
                    if (opNotifier.ContainsKey(OperationCode.ChangeOption))
                    {
                        opNotifier[OperationCode.ChangeOption](operationResponse.Parameters);
                    }
                }
                break;

            case (byte)OperationCode.CheckNickChange:
                {
                    if (opNotifier.ContainsKey(OperationCode.CheckNickChange))
                    {
                        opNotifier[OperationCode.CheckNickChange](operationResponse.Parameters);
                    }
                }
                break;

            case (byte)OperationCode.CheckInfoReset:
                {
                    if (opNotifier.ContainsKey(OperationCode.CheckInfoReset))
                    {
                        opNotifier[OperationCode.CheckInfoReset](operationResponse.Parameters);
                    }
                }
                break;

            case (byte)OperationCode.CheckFreeCharge:
                {
                    if (opNotifier.ContainsKey(OperationCode.CheckFreeCharge))
                    {
                        opNotifier[OperationCode.CheckFreeCharge](operationResponse.Parameters);
                    }
                }
                break;

            case (byte)OperationCode.CheckBestScore:
                {
                    if (opNotifier.ContainsKey(OperationCode.CheckBestScore))
                    {
                        opNotifier[OperationCode.CheckBestScore](operationResponse.Parameters);
                    }
                }
                break;

            case (byte)OperationCode.ChatWithin:
                {
                    if (opNotifier.ContainsKey(OperationCode.ChatWithin))
                    {
                        opNotifier[OperationCode.ChatWithin](operationResponse.Parameters);
                    }
                }
                break;

            case (byte)OperationCode.ChangePortrait:
                {
                    if (opNotifier.ContainsKey(OperationCode.ChangePortrait))
                    {
                        opNotifier[OperationCode.ChangePortrait](operationResponse.Parameters);
                    }
                }
                break;

            case (byte)OperationCode.GamePrepareType:
                {
                    if (opNotifier.ContainsKey(OperationCode.GamePrepareType))
                    {
                        opNotifier[OperationCode.GamePrepareType](operationResponse.Parameters);
                    }
                }
                break;

            case (byte)OperationCode.GachaConfirm:
                {
                    if (opNotifier.ContainsKey(OperationCode.GachaConfirm))
                    {
                        opNotifier[OperationCode.GachaConfirm](operationResponse.Parameters);
                    }
                }
                break;

            case (byte)OperationCode.GetUserPhotoInfo:
                {
                    if (opNotifier.ContainsKey(OperationCode.GetUserPhotoInfo))
                    {
                        opNotifier[OperationCode.GetUserPhotoInfo](operationResponse.Parameters);
                    }
                }
                break;

            case (byte)OperationCode.SellCharacter:
                {
                    if (opNotifier.ContainsKey(OperationCode.SellCharacter))
                    {
                        opNotifier[OperationCode.SellCharacter](operationResponse.Parameters);
                    }
                }
                break;

            case (byte)OperationCode.CheckRemainCharCount:
                {
                    if (opNotifier.ContainsKey(OperationCode.CheckRemainCharCount))
                    {
                        opNotifier[OperationCode.CheckRemainCharCount](operationResponse.Parameters);
                    }
                }
                break;

            case (byte)OperationCode.CheckDeadTimer:
                {
                    if (opNotifier.ContainsKey(OperationCode.CheckDeadTimer))
                    {
                        opNotifier[OperationCode.CheckDeadTimer](operationResponse.Parameters);
                    }
                }
                break;

            case (byte)OperationCode.UseItem:
                {
                    if (opNotifier.ContainsKey(OperationCode.UseItem))
                    {
                        opNotifier[OperationCode.UseItem](operationResponse.Parameters);
                    }
                }
                break;

            case (byte)OperationCode.CheckQuestClear:
                {
                    if (opNotifier.ContainsKey(OperationCode.CheckQuestClear))
                    {
                        opNotifier[OperationCode.CheckQuestClear](operationResponse.Parameters);
                    }
                }
                break;

            case (byte)OperationCode.CheckQuestComplete:
                {
                    if (opNotifier.ContainsKey(OperationCode.CheckQuestComplete))
                    {
                        opNotifier[OperationCode.CheckQuestComplete](operationResponse.Parameters);
                    }
                }
                break;

            case (byte)OperationCode.CheckLuckyBoxReward:
                {
                    if (opNotifier.ContainsKey(OperationCode.CheckLuckyBoxReward))
                    {
                        opNotifier[OperationCode.CheckLuckyBoxReward](operationResponse.Parameters);
                    }
                }
                break;

            case (byte)OperationCode.CheckAttendance:
                {
                    if (opNotifier.ContainsKey(OperationCode.CheckAttendance))
                    {
                        opNotifier[OperationCode.CheckAttendance](operationResponse.Parameters);
                    }
                }
                break;

            case (byte)OperationCode.ReceiveAttendance:
                {
                    if (opNotifier.ContainsKey(OperationCode.ReceiveAttendance))
                    {
                        opNotifier[OperationCode.ReceiveAttendance](operationResponse.Parameters);
                    }
                }
                break;

            case (byte)OperationCode.CheckMail:
                {
                    if (opNotifier.ContainsKey(OperationCode.CheckMail))
                    {
                        opNotifier[OperationCode.CheckMail](operationResponse.Parameters);
                    }
                }
                break;

            case (byte)OperationCode.ReceiveMail:
                {
                    if (opNotifier.ContainsKey(OperationCode.ReceiveMail))
                    {
                        opNotifier[OperationCode.ReceiveMail](operationResponse.Parameters);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Required by IPhotonPeerListener; raw messages are ignored.
    /// </summary>
    public void OnMessage(object messages)
    {
    }

    /// <summary>
    /// Runs on the service thread like the other callbacks.
    /// </summary>
    public void OnStatusChanged(StatusCode statusCode)
    {
        if (statusCode == StatusCode.Connect)
        {
            connected = true;
        }

        // Only Connect and Disconnect change state. Any other status, including timeouts and
        // errors, is logged at ERROR level and leaves connected and isNetworkOk as they were.
        switch (statusCode)
        {
            case StatusCode.Connect:
                {
                    DebugReturn(ExitGames.Client.Photon.DebugLevel.INFO, "Connected");
                    connected = true;
                }
                break;

            case StatusCode.Disconnect:
                {
                    DebugReturn(ExitGames.Client.Photon.DebugLevel.INFO, "Disconnected");
                    // Clears the shared network flag on the GlobalManager singleton. Nothing in
                    // this class sets it back to true.
                    cSingleton<GlobalManager>.instance.isNetworkOk = false;
                    connected = false;
                }
                break;

            default:
                {
                    DebugReturn(ExitGames.Client.Photon.DebugLevel.ERROR, statusCode.ToString());
                }
                break;
        }
    }

    /// <summary>
    /// Stores the callback, replacing any earlier one; passing null clears it.
    /// </summary>
    public void DisConnectNetWork(DISCONNECTNETWORK disconnect)
    {
        DisConnectNetwork = disconnect;
    }

    /// <summary>
    /// Stores the callback, replacing any earlier one; passing null clears it.
    /// </summary>
    public void SetDisConnectByServer(DISCONNETBYSERVER disconnect)
    {
        DisConnectByServer = disconnect;
    }
}
