// Part of the game server stand-in: one client connection, in the Photon replacement's format
// (ExitGames.Client.Photon.Wire).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using ExitGames.Client.Photon;

namespace GameServer
{
    public class Session
    {
        readonly TcpClient tcp;
        readonly NetworkStream stream;

        // Null until Login binds the session to an account.
        public Account Account;

        internal Session(TcpClient tcp)
        {
            this.tcp = tcp;
            tcp.NoDelay = true;
            stream = tcp.GetStream();
        }

        internal bool Read(out byte kind, out byte code, out Dictionary<byte, object> parameters)
        {
            return Wire.Read(stream, out kind, out code, out parameters);
        }

        // A write to a closed connection is dropped; the reader thread then ends the session.
        internal void Write(byte kind, byte code, Dictionary<byte, object> parameters)
        {
            lock (stream)
            {
                try
                {
                    Wire.Write(stream, kind, code, parameters);
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException)
                {
                }
            }
        }

        // Stops sending; the client reads what was sent, then closes its end, which ends the session.
        internal void EndSending()
        {
            try
            {
                tcp.Client.Shutdown(SocketShutdown.Send);
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
            {
            }
        }

        internal void Close()
        {
            tcp.Close();
        }
    }
}
