using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using ExitGames.Client.Photon;
using GameServer;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Signed in and seated: the player goes from the lobby into a room of stage 1 of a mode, as the
    /// Player does, against the server stand-in with short pauses; the room's other seats and what
    /// the game shows there.
    /// </summary>
    static class Table
    {
        /// <summary>
        /// Start, then Sit.
        /// </summary>
        public static Commands Seat(GameMode mode, string deck = null, Action<RoomTimes> times = null, params Account[] others)
        {
            Commands game = Start(deck, times);
            Sit(game, mode, others);
            return game;
        }

        /// <summary>
        /// Starts the game, closes the rooms earlier tests left and makes my account (Me). deck
        /// fixes the deals (cards as "month_pattern" in Server.NextDeck's order), times changes the
        /// rooms' time limits and pauses, which are short here.
        /// </summary>
        public static Commands Start(string deck = null, Action<RoomTimes> times = null)
        {
            Commands game = Play.Start();
            Server server = Play.Server;
            lock (server.Gate)
            {
                foreach (Room room in server.Rooms.Values.ToList())
                {
                    foreach (Seat seat in room.Seats.Where(s => !s.IsBot).ToList())
                    {
                        room.Remove(seat, false);
                    }
                }
                server.Times = new RoomTimes { Bot = 0.05, Start = 0.3, Deal = 0.3, Step = 0.3, Reveal = 0.3, NextHand = 1, Grace = 1 };
                if (times != null)
                {
                    times(server.Times);
                }
                List<SutdaCard> cards = deck == null ? null : deck.Split(' ').Select(Card).ToList();
                server.NextDeck = cards == null ? null : () => cards;
            }
            Me = Play.Account();
            return game;
        }

        /// <summary>
        /// Signs me in and takes stage 1 of the mode from the lobby, where the bot sits beside me;
        /// returns once the table is drawn. others sit down after us, before I am ready, and play as players whose connection
        /// has ended: at once, opening their first card, checking, and dying to a bet.
        /// </summary>
        public static void Sit(Commands game, GameMode mode, params Account[] others)
        {
            Play.SignIn(game, Me);
            game.Run(mode == GameMode.GODORI ? "click btnModeGodori" : "click btnModeThree");
            game.Run("click " + (mode == GameMode.GODORI ? "stageRoomGrid_Godori" : "stageRoomGrid") + "/Stage1");
            // The room's scene asks for RoomInfo as it loads; I am ready once it is drawn.
            Play.Until(game, () => Manager != null);
            foreach (Account other in others)
            {
                SeatOf(Me, s => s.Room.Join(other, null)).Ready = true;
            }
            Play.Until(game, () => !Manager.objLoading.activeSelf);
        }

        /// <summary>
        /// Waits for the button under InGameManager to show, then taps it.
        /// </summary>
        public static void Tap(Commands game, string button)
        {
            Play.Shown(game, "button InGameManager/" + button + "\n");
            game.Run("click InGameManager/" + button);
        }

        /// <summary>
        /// My account, made by Start.
        /// </summary>
        public static Account Me;

        /// <summary>
        /// A player known only to the room it sits in, with a million gold.
        /// </summary>
        public static Account Other()
        {
            string name = Play.NewName("other");
            return new Account { LoginId = name, Nickname = name, PicURL = "", Gold = 1000000 };
        }

        public static InGameManager Manager
        {
            get
            {
                GameObject go = GameObject.Find("InGameManager");
                return go == null ? null : go.GetComponent<InGameManager>();
            }
        }

        public static GlobalManager Global
        {
            get { return cSingleton<GlobalManager>.instance; }
        }

        /// <summary>
        /// The server's seat of the account, read holding the server's Gate.
        /// </summary>
        public static T SeatOf<T>(Account account, Func<Seat, T> read)
        {
            lock (Play.Server.Gate)
            {
                return read(Play.Server.Rooms.Values.SelectMany(r => r.Seats).First(s => s.Account == account));
            }
        }

        /// <summary>
        /// A card from its sprite name, "month_pattern".
        /// </summary>
        public static SutdaCard Card(string name)
        {
            string[] parts = name.Split('_');
            return new SutdaCard { month = int.Parse(parts[0]), pattern = int.Parse(parts[1]) };
        }
    }

    /// <summary>
    /// Keeps what the game logs (Debug, on standard error) while it lives.
    /// </summary>
    sealed class GameLog : IDisposable
    {
        readonly TextWriter error = Console.Error;
        readonly StringWriter log = new StringWriter();
        readonly TextWriter writer;

        public GameLog()
        {
            // The synchronized writer locks itself for each write.
            writer = TextWriter.Synchronized(log);
            Console.SetError(writer);
        }

        public string Text
        {
            get
            {
                lock (writer)
                {
                    return log.ToString();
                }
            }
        }

        public void Dispose()
        {
            Console.SetError(error);
        }
    }

    /// <summary>
    /// Another player's client, made of the game's own Client without screens: it signs in and
    /// sits down in my room but never readies, so it watches the hands; it keeps what the server
    /// sends it.
    /// </summary>
    sealed class Guest
    {
        readonly Client client = new Client();
        readonly BlockingCollection<KeyValuePair<OperationCode, Dictionary<byte, object>>> received = new BlockingCollection<KeyValuePair<OperationCode, Dictionary<byte, object>>>();
        public readonly Account Account;
        public readonly RoomInfoResponse Room;

        public Guest(GameMode mode)
        {
            Account = Play.Account();
            foreach (OperationCode code in new[] { OperationCode.Login, OperationCode.JoinRoom, OperationCode.RoomInfo, OperationCode.SendEmoji })
            {
                client.opNotifier[code] = p => received.Add(new KeyValuePair<OperationCode, Dictionary<byte, object>>(code, p));
            }
            client.peer.Connect("", "");
            client.Run();
            Stopwatch clock = Stopwatch.StartNew();
            while (client.peer.PeerState != PeerStateValue.Connected)
            {
                Assert.True(clock.Elapsed.TotalSeconds < 10, "The guest did not connect.");
                System.Threading.Thread.Sleep(5);
            }
            Send(OperationCode.Login, LoginRequestParameters.GetParameters(new LoginRequest { idType = IdType.GENERAL, generalId = Account.LoginId, version = 1 }));
            Next(OperationCode.Login);
            Send(OperationCode.JoinRoom, JoinRoomRequestParameters.GetParameters(new JoinRoomRequest { userId = Account.UserId, kind = RoomKind.ROOM1, mode = mode }));
            int roomId = JoinRoomResponseParameters.GetResponse(Next(OperationCode.JoinRoom)).roomId;
            Send(OperationCode.RoomInfo, RoomInfoRequestParameters.GetParameters(new RoomInfoRequest { userId = Account.UserId, roomId = roomId }));
            Room = RoomInfoResponseParameters.GetResponse(Next(OperationCode.RoomInfo));
        }

        public void Send(OperationCode code, Dictionary<byte, object> parameters)
        {
            Assert.True(client.peer.OpCustom((byte)code, parameters, true));
        }

        /// <summary>
        /// The next message of that code the server sends, skipping others; fails after 10 s.
        /// </summary>
        public Dictionary<byte, object> Next(OperationCode code)
        {
            KeyValuePair<OperationCode, Dictionary<byte, object>> message;
            do
            {
                Assert.True(received.TryTake(out message, 10000), "The guest got no " + code + ".");
            }
            while (message.Key != code);
            return message.Value;
        }
    }
}
