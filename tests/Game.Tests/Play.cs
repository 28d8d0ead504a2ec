using System;
using System.Diagnostics;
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
                Environment.SetEnvironmentVariable("GAME_SERVER", "127.0.0.1:" + server.EndPoint.Port);
            }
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
    }
}
