// Stands in for the Photon client library: the peer of a small TCP replacement (see the README's
// stand-ins), its messages in the format of Wire.cs. It always connects to the setting GAME_SERVER
// ("host:port", default 127.0.0.1:4530), whatever address the game passes.
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;

namespace ExitGames.Client.Photon
{
    public class PhotonPeer
    {
        const string DefaultServer = "127.0.0.1:4530";

        readonly IPhotonPeerListener listener;
        // Guards state, tcp, stream and sending.
        readonly object gate = new object();
        // Keeps Service calls from several threads in arrival order.
        readonly object serviceGate = new object();
        readonly Queue<Action> arrived = new Queue<Action>();
        static readonly List<PhotonPeer> peers = new List<PhotonPeer>();
        // Set by CloseAll: the peer reports nothing more.
        bool silenced;

        PeerStateValue state = PeerStateValue.Disconnected;
        TcpClient tcp;
        NetworkStream stream;
        Thread reader;

        public PhotonPeer(IPhotonPeerListener listener, ConnectionProtocol protocol)
        {
            this.listener = listener;
            lock (peers)
            {
                peers.Add(this);
            }
        }

        /// <summary>
        /// Not Photon's: closes every peer at once, as the end of the process would, and drops what
        /// they would still report. The tests call it between two runs of the game in one process.
        /// </summary>
        public static void CloseAll()
        {
            lock (peers)
            {
                foreach (PhotonPeer peer in peers)
                {
                    lock (peer.arrived)
                    {
                        peer.silenced = true;
                        peer.arrived.Clear();
                    }
                    lock (peer.gate)
                    {
                        if (peer.tcp != null)
                        {
                            peer.tcp.Close();
                        }
                    }
                }
                peers.Clear();
            }
        }

        public PeerStateValue PeerState
        {
            get
            {
                lock (gate)
                {
                    return state;
                }
            }
        }

        /// <summary>
        /// Starts connecting in the background to GAME_SERVER; address and appName are not used.
        /// Returns false when the peer is not disconnected.
        /// </summary>
        public bool Connect(string address, string appName)
        {
            string server = Environment.GetEnvironmentVariable("GAME_SERVER");
            if (string.IsNullOrEmpty(server))
            {
                server = DefaultServer;
            }
            int colon = server.LastIndexOf(':');
            string host = server.Substring(0, colon);
            int port = int.Parse(server.Substring(colon + 1));

            lock (gate)
            {
                if (state != PeerStateValue.Disconnected)
                {
                    return false;
                }
                state = PeerStateValue.Connecting;
                tcp = new TcpClient();
                tcp.NoDelay = true;
                TcpClient connection = tcp;
                reader = new Thread(() => Receive(connection, host, port));
                reader.IsBackground = true;
                reader.Start();
                return true;
            }
        }

        /// <summary>
        /// Sends an operation request. False when not connected or the send fails.
        /// </summary>
        public bool OpCustom(byte customOpCode, Dictionary<byte, object> customOpParameters, bool sendReliable)
        {
            lock (gate)
            {
                if (state != PeerStateValue.Connected)
                {
                    return false;
                }
                try
                {
                    Wire.Write(stream, Wire.Request, customOpCode, customOpParameters);
                    return true;
                }
                catch (Exception e) when (e is System.IO.IOException || e is ObjectDisposedException)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Hands everything that arrived to the listener, on the calling thread, in arrival order.
        /// </summary>
        public void Service()
        {
            lock (serviceGate)
            {
                while (true)
                {
                    Action next;
                    lock (arrived)
                    {
                        if (arrived.Count == 0)
                        {
                            return;
                        }
                        next = arrived.Dequeue();
                    }
                    next();
                }
            }
        }

        /// <summary>
        /// Closes the connection; Service then reports StatusCode.Disconnect.
        /// </summary>
        public void Disconnect()
        {
            lock (gate)
            {
                if (state == PeerStateValue.Connecting || state == PeerStateValue.Connected)
                {
                    state = PeerStateValue.Disconnecting;
                    tcp.Close();
                }
            }
        }

        /// <summary>
        /// Closes the connection if open and waits for the background reader to end.
        /// </summary>
        public void StopThread()
        {
            Disconnect();
            Thread running;
            lock (gate)
            {
                running = reader;
            }
            if (running != null)
            {
                running.Join();
            }
        }

        void Post(Action action)
        {
            lock (arrived)
            {
                if (!silenced)
                {
                    arrived.Enqueue(action);
                }
            }
        }

        // The background reader: connects, queues every frame that arrives, and at the end queues
        // StatusCode.Disconnect (after ExceptionOnConnect when the connect failed).
        void Receive(TcpClient connection, string host, int port)
        {
            try
            {
                connection.Connect(host, port);
                lock (gate)
                {
                    if (state != PeerStateValue.Connecting)
                    {
                        return;
                    }
                    stream = connection.GetStream();
                    state = PeerStateValue.Connected;
                    Post(() => listener.OnStatusChanged(StatusCode.Connect));
                }

                byte kind;
                byte code;
                Dictionary<byte, object> parameters;
                while (Wire.Read(stream, out kind, out code, out parameters))
                {
                    if (kind == Wire.Response)
                    {
                        OperationResponse response = new OperationResponse { OperationCode = code, Parameters = parameters };
                        Post(() => listener.OnOperationResponse(response));
                    }
                    else if (kind == Wire.Event)
                    {
                        EventData data = new EventData { Code = code, Parameters = parameters };
                        Post(() => listener.OnEvent(data));
                    }
                }
            }
            catch (Exception e)
            {
                lock (gate)
                {
                    if (state != PeerStateValue.Disconnecting)
                    {
                        string message = e.Message;
                        Post(() => listener.DebugReturn(DebugLevel.ERROR, message));
                    }
                    if (state == PeerStateValue.Connecting)
                    {
                        Post(() => listener.OnStatusChanged(StatusCode.ExceptionOnConnect));
                    }
                }
            }
            finally
            {
                lock (gate)
                {
                    connection.Close();
                    stream = null;
                    reader = null;
                    state = PeerStateValue.Disconnected;
                    Post(() => listener.OnStatusChanged(StatusCode.Disconnect));
                }
            }
        }
    }
}
