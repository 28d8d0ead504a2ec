/*
 * Keeps one Client as a singleton. Awake creates it, Connect points its peer at a server on port
 * 4530, and incoming events and operation responses go to handlers stored in the client's two
 * notifier dictionaries. Sends go out through the same peer. On quit the peer is disconnected, its
 * thread stopped and the reference dropped.
 */
using System.Collections.Generic;
using UnityEngine;

using ExitGames.Client.Photon;
using System;

public class ClientPeer : cSingleton<ClientPeer>
{
    Client client;

    private void Awake()
    {
        client = new Client();
    }

    public bool IsConnected()
    {
        // Only PeerStateValue.Connected counts; states such as connecting or disconnecting return
        // false.
        if (client.peer.PeerState == PeerStateValue.Connected)
        {
            return true;
        }

        return false;
    }

    public void Connect(string ipAddress)
    {
        if (client != null)
        {
            string address = string.Format("{0}:{1}", ipAddress, "4530");
            client.DebugReturn(DebugLevel.INFO, string.Format("Connecting to server at {0} using TCP", address));
            client.peer.Connect(address, "Master");
            client.Run();
            // Both disconnect callbacks go to DisConnectServer, whose body is empty.
            client.SetDisConnectNetwork(DisConnectServer);
            client.SetDisConnectByServer(DisConnectServer);
        }
    }

    void DisConnectServer()
    {

    }

    public void RegisterReceiveNotification(EventCode eventCode, EventHandler notifier)
    {
        if (client != null)
        {
            // Remove-then-Add replaces an existing entry, so each code holds at most one handler
            // and the latest registration wins.
            if (!client.eventNotifier.ContainsKey(eventCode))
            {
                client.eventNotifier.Add(eventCode, notifier);
            }
            else
            {
                client.eventNotifier.Remove(eventCode);
                client.eventNotifier.Add(eventCode, notifier);
            }
        }
    }

    public void RegisterReceiveNotification(OperationCode opCode, OperationHandler notifier)
    {
        if (client != null)
        {
            if (!client.opNotifier.ContainsKey(opCode))
            {
                client.opNotifier.Add(opCode, notifier);
            }
            else
            {
                client.opNotifier.Remove(opCode);
                client.opNotifier.Add(opCode, notifier);
            }
        }
    }

    public void ClearReceiveNotification()
    {
        if (client != null)
        {
            client.eventNotifier.Clear();
            client.opNotifier.Clear();
        }
    }

    public void SendOperation(OperationCode opCode, Dictionary<byte, object> parameters)
    {
        // The third argument asks Photon to send reliably; a false return is treated as a lost
        // connection.
        bool isSent = client.peer.OpCustom((byte)opCode, parameters, true);
        Debug.Log(string.Format("SendOperation() : {0}, {1}", opCode, isSent));
        
        if (!isSent)
        {
            // Only clears the global flag; the Login scene polls it each frame to show its
            // disconnect popup.
            cSingleton<GlobalManager>.instance.Isconnect = false;
        }
    }

    public void Disconnect()
    {
        client.peer.Disconnect();
    }

    void OnApplicationQuit()
    {
        client.peer.Disconnect();
		client.peer.StopThread();  // calling this when exiting play mode to stop thread
		// After this, any method that reads client.peer has no peer to use.
		client.peer = null;
    }
}
