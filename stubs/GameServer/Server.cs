// Part of the game server stand-in: the core. It accepts connections, reads each request frame on
// the connection's own thread and runs the handler registered for its OperationCode while holding
// Gate. The lobby's handlers are in Lobby.cs; the rooms plug in through the partial methods below.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ExitGames.Client.Photon;

namespace GameServer
{
    public partial class Server
    {
        // Every handler runs holding Gate; anything else that touches the state (timers, tests)
        // must take it too.
        public readonly object Gate = new object();
        public readonly List<Session> Sessions = new List<Session>();
        public readonly Dictionary<int, Account> Accounts = new Dictionary<int, Account>();
        public long Jackpot = ServerData.StartJackpot;
        public long Jackpot2 = ServerData.StartJackpot2;
        // A client below this version is refused at sign-in (LOW_VERSION); the operator sets it.
        public double MinimumVersion = 1.0;

        readonly Dictionary<OperationCode, Action<Session, Dictionary<byte, object>>> handlers = new Dictionary<OperationCode, Action<Session, Dictionary<byte, object>>>();
        readonly TcpListener listener;
        Thread acceptor;
        bool stopped;

        public Server(IPEndPoint endPoint)
        {
            listener = new TcpListener(endPoint);
            RegisterLobby();
            RegisterRooms();
        }

        /// <summary>
        /// Listens on 127.0.0.1 at port; 0 picks a free port (see EndPoint after Start).
        /// </summary>
        public Server(int port) : this(new IPEndPoint(IPAddress.Loopback, port))
        {
        }

        // Implemented by the room part: registers its handlers.
        partial void RegisterRooms();
        // Implemented by the room part: fills counts[(int)GameMode, (int)RoomKind] with players seated.
        partial void CountRoomPlayers(int[,] counts);
        // Implemented by the room part: called, holding Gate, when a connection has ended.
        partial void SessionClosed(Session session);

        public IPEndPoint EndPoint
        {
            get { return (IPEndPoint)listener.LocalEndpoint; }
        }

        public void Start()
        {
            listener.Start();
            acceptor = new Thread(Accept);
            acceptor.IsBackground = true;
            acceptor.Start();
        }

        /// <summary>
        /// Stops listening and closes every connection; the clients see a disconnect.
        /// </summary>
        public void Stop()
        {
            lock (Gate)
            {
                stopped = true;
                listener.Stop();
                foreach (Session session in Sessions)
                {
                    session.Close();
                }
            }
            acceptor.Join();
        }

        /// <summary>
        /// Sets the handler for a request code, replacing any earlier one. Call it before Start (the
        /// room part does so in RegisterRooms).
        /// </summary>
        public void Register(OperationCode code, Action<Session, Dictionary<byte, object>> handler)
        {
            handlers[code] = handler;
        }

        /// <summary>
        /// Sends an operation response: the reply to a request, or a push nobody asked for.
        /// </summary>
        public void Send(Session session, OperationCode code, Dictionary<byte, object> parameters)
        {
            session.Write(Wire.Response, (byte)code, parameters);
        }

        /// <summary>
        /// Sends an event; its text travels under key 0.
        /// </summary>
        public void SendEvent(Session session, EventCode code, string text)
        {
            session.Write(Wire.Event, (byte)code, new Dictionary<byte, object> { { 0, text } });
        }

        /// <summary>
        /// Sends NoticeMessage with text to every signed-in client.
        /// </summary>
        public void Notice(string text)
        {
            lock (Gate)
            {
                foreach (Session session in Sessions.Where(s => s.Account != null))
                {
                    SendEvent(session, EventCode.NoticeMessage, text);
                }
            }
        }

        /// <summary>
        /// Puts an operator's mail with text in the mailbox of the account of that nickname; false
        /// when there is none.
        /// </summary>
        public bool Mail(string nickname, string text)
        {
            lock (Gate)
            {
                Account account = Accounts.Values.FirstOrDefault(a => a.Nickname == nickname);
                if (account != null)
                {
                    account.AddMail("운영자", text);
                }
                return account != null;
            }
        }

        /// <summary>
        /// Sends DisconnectedMessage to each client signed in as nickname and ends its connection.
        /// False when there is none.
        /// </summary>
        public bool Kick(string nickname)
        {
            lock (Gate)
            {
                Session[] found = Sessions.Where(s => s.Account != null && s.Account.Nickname == nickname).ToArray();
                foreach (Session session in found)
                {
                    SendEvent(session, EventCode.DisconnectedMessage, "운영자에 의해 연결이 끊어졌습니다.");
                    session.EndSending();
                }
                return found.Length > 0;
            }
        }

        /// <summary>
        /// Sets the two jackpot amounts and sends them to every signed-in client.
        /// </summary>
        public void SetJackpots(long jackpot, long jackpot2)
        {
            lock (Gate)
            {
                Jackpot = jackpot;
                Jackpot2 = jackpot2;
                foreach (Session session in Sessions.Where(s => s.Account != null))
                {
                    SendJackpots(session);
                }
            }
        }

        void SendJackpots(Session session)
        {
            SendEvent(session, EventCode.SavedJackpot, Jackpot.ToString(CultureInfo.InvariantCulture));
            SendEvent(session, EventCode.SavedJackpot2, Jackpot2.ToString(CultureInfo.InvariantCulture));
        }

        void Accept()
        {
            while (true)
            {
                TcpClient tcp;
                try
                {
                    tcp = listener.AcceptTcpClient();
                }
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    return;
                }
                Session session = new Session(tcp);
                lock (Gate)
                {
                    if (stopped)
                    {
                        session.Close();
                        return;
                    }
                    Sessions.Add(session);
                }
                Thread reader = new Thread(() => Serve(session));
                reader.IsBackground = true;
                reader.Start();
            }
        }

        // The connection's reader: runs each request's handler until the connection ends.
        void Serve(Session session)
        {
            // The codecs write dates with the current culture.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                byte kind;
                byte code;
                Dictionary<byte, object> parameters;
                while (session.Read(out kind, out code, out parameters))
                {
                    lock (Gate)
                    {
                        Action<Session, Dictionary<byte, object>> handler;
                        if (kind != Wire.Request || !handlers.TryGetValue((OperationCode)code, out handler))
                        {
                            Console.Error.WriteLine("No handler for request " + (OperationCode)code + ".");
                            continue;
                        }
                        try
                        {
                            handler(session, parameters);
                        }
                        catch (Exception e)
                        {
                            Console.Error.WriteLine("Request " + (OperationCode)code + " failed: " + e);
                        }
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is InvalidDataException)
            {
            }
            finally
            {
                lock (Gate)
                {
                    Sessions.Remove(session);
                    SessionClosed(session);
                }
                session.Close();
            }
        }
    }
}
