using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using ExitGames.Client.Photon;
using GameServer;
using Player;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Starts the game as the Player does, in a fresh world, against one game server stand-in
    /// started for the whole test run.
    /// </summary>
    static class Play
    {
        static Server server;
        static int accounts;

        /// <summary>
        /// Drops the last test's world and connections, starts the game at scene FirstStart and
        /// returns the Player's commands, with frames unpaced.
        /// </summary>
        public static Commands Start()
        {
            if (server == null)
            {
                server = new Server(0);
                server.Start();
            }
            Point(server);
            Environment.SetEnvironmentVariable("SIGNIN_ACCOUNT", null);
            PhotonPeer.CloseAll();
            Engine.Reset();
            return Commands.Start(false);
        }

        /// <summary>
        /// Runs frames until the condition holds; fails after that many seconds of real time.
        /// </summary>
        public static void Until(Commands game, Func<bool> condition, double seconds = 10)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(clock.Elapsed.TotalSeconds < seconds, "The condition did not hold in time.");
                game.Frame();
            }
        }

        public static string Scene
        {
            get { return SceneManager.GetActiveScene().name; }
        }

        /// <summary>
        /// The game server stand-in started for the test run.
        /// </summary>
        public static Server Server
        {
            get { return server; }
        }

        /// <summary>
        /// Points the game's next connections (GAME_SERVER) at that server.
        /// </summary>
        public static void Point(Server to)
        {
            Environment.SetEnvironmentVariable("GAME_SERVER", "127.0.0.1:" + to.EndPoint.Port);
        }

        /// <summary>
        /// A name no other test uses, for IDs and nicknames.
        /// </summary>
        public static string NewName(string prefix)
        {
            return prefix + ++accounts;
        }

        /// <summary>
        /// An ID account put on the server (the test run's, or on) as if it had signed in before:
        /// its nickname is its ID, its gold spares it the lobby's free charge and today's attendance
        /// is done. setup changes it further.
        /// </summary>
        public static Account Account(Action<Account> setup = null, Server on = null)
        {
            Server host = on ?? server;
            lock (host.Gate)
            {
                string name = NewName("player");
                Account account = new Account { UserId = host.Accounts.Count + 1, IdType = IdType.GENERAL, LoginId = name, Nickname = name, PicURL = "", Gold = 1000000, AttendDay = 1, AttendTime = DateTime.Now };
                if (setup != null)
                {
                    setup(account);
                }
                host.Accounts.Add(account.UserId, account);
                return account;
            }
        }

        /// <summary>
        /// Signs the account in with its ID on the login screen and runs frames until the lobby shows,
        /// its cover lifted.
        /// </summary>
        public static void SignIn(Commands game, Account account)
        {
            UntilConnected(game);
            game.Run("type lbID " + account.LoginId);
            game.Run("click btnID");
            Until(game, () => Scene == "Lobby" && !Lobby.objLoading.activeSelf);
        }

        /// <summary>
        /// Runs frames until the login screen is connected.
        /// </summary>
        public static void UntilConnected(Commands game)
        {
            Until(game, () => Scene == "Login" && cSingleton<ClientPeer>.instance.IsConnected());
        }

        /// <summary>
        /// Loads the lobby again, as coming back from a room does, and runs frames until its cover
        /// lifts.
        /// </summary>
        public static void Reenter(Commands game)
        {
            SceneManager.LoadScene("Lobby");
            game.Frame();
            Until(game, () => !Lobby.objLoading.activeSelf);
        }

        public static LobbyManager Lobby
        {
            get { return GameObject.Find("LobbyManager").GetComponent<LobbyManager>(); }
        }

        /// <summary>
        /// Sends the account's client a message as the server would; the client takes it as the
        /// server's.
        /// </summary>
        public static void Push(Account to, OperationCode code, Dictionary<byte, object> parameters)
        {
            lock (server.Gate)
            {
                server.Send(server.Sessions.Last(s => s.Account == to), code, parameters);
            }
        }

        /// <summary>
        /// Runs commands until `show` lists text; returns that listing.
        /// </summary>
        public static string Shown(Commands game, string text)
        {
            Stopwatch clock = Stopwatch.StartNew();
            string shown;
            while (!(shown = game.Run("show")).Contains(text))
            {
                Assert.True(clock.Elapsed.TotalSeconds < 10, "`show` did not list '" + text + "' in time; it lists:\n" + shown);
            }
            return shown;
        }
    }
}
