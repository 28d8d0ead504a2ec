// Stands in for the Photon client library: the types the game names, for the small TCP replacement
// of PhotonPeer.cs and Wire.cs.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    public enum ConnectionProtocol
    {
        Udp,
        Tcp
    }

    public enum DebugLevel
    {
        OFF,
        ERROR,
        WARNING,
        INFO,
        ALL
    }

    public enum StatusCode
    {
        Connect,
        Disconnect,
        ExceptionOnConnect
    }

    public enum PeerStateValue
    {
        Disconnected,
        Connecting,
        Connected,
        Disconnecting
    }

    public class EventData
    {
        public byte Code;
        public Dictionary<byte, object> Parameters;
    }

    public class OperationResponse
    {
        public byte OperationCode;
        public Dictionary<byte, object> Parameters;
    }

    /// <summary>
    /// Receives, on the thread that calls PhotonPeer.Service, what the peer has to report.
    /// </summary>
    public interface IPhotonPeerListener
    {
        void DebugReturn(DebugLevel level, string message);
        void OnEvent(EventData eventData);
        void OnOperationResponse(OperationResponse operationResponse);
        void OnStatusChanged(StatusCode statusCode);
    }

    /// <summary>
    /// Only named by a using alias in src; nothing of it is used.
    /// </summary>
    public class Hashtable
    {
    }
}
