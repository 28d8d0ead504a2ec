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
    /// Forwards each event to the handler registered for its code in eventNotifier, passing only the
    /// string found under parameter key 0.
    /// </summary>
    public void OnEvent(EventData eventData)
    {
        // A code with no EventCode member is logged as its number.
        DebugReturn(ExitGames.Client.Photon.DebugLevel.INFO, ((EventCode)eventData.Code).ToString());

        // This runs before the lookup, so every event must carry key 0, including codes with no
        // handler. A missing key throws KeyNotFoundException and a non-string value throws
        // InvalidCastException; a null value passes through as null.
        string str = (string)eventData.Parameters[0];

        // With no registered handler the event is logged above and otherwise ignored.
        if (eventNotifier.ContainsKey((EventCode)eventData.Code))
        {
            eventNotifier[(EventCode)eventData.Code](str);
        }
    }
    /// <summary>
    /// Routes a reply to the handler registered for its OperationCode. Only Parameters is passed
    /// on, so ReturnCode and DebugMessage stay here and a handler must find any result inside the
    /// parameters. An operation code with no registered handler is logged and dropped.
    /// </summary>
    public void OnOperationResponse(OperationResponse operationResponse)
    {
        DebugReturn(ExitGames.Client.Photon.DebugLevel.INFO, ((OperationCode)operationResponse.OperationCode).ToString());

        // A new operation needs only a registration in opNotifier before its replies reach anyone.
        if (opNotifier.ContainsKey((OperationCode)operationResponse.OperationCode))
        {
            opNotifier[(OperationCode)operationResponse.OperationCode](operationResponse.Parameters);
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
    public void SetDisConnectNetwork(DISCONNECTNETWORK disconnect)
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
