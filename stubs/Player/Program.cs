// Stands in for the Unity player: starts the game at scene "FirstStart", runs its frames and reads
// one command a line from standard input (see Commands). It ends on `quit`, at the end of the
// input, or when the game calls Application.Quit. What the game saves (PlayerPrefs) is read from a
// file in Application.persistentDataPath at the start and written back at the end. With --fast,
// frames run as fast as they can instead of at real-time pace, so `wait 3600` takes seconds.
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

namespace Player
{
    static class Program
    {
        static void Main(string[] args)
        {
            // What the game saved in an earlier run (PlayerPrefs), as a device keeps it.
            PlayerPrefs.Load();
            Commands commands = Commands.Start(Array.IndexOf(args, "--fast") < 0);
            BlockingCollection<string> lines = new BlockingCollection<string>();
            Thread reader = new Thread(() =>
            {
                string read;
                while ((read = Console.ReadLine()) != null)
                {
                    lines.Add(read);
                }
                lines.CompleteAdding();
            });
            reader.IsBackground = true;
            reader.Start();

            while (!commands.Ended)
            {
                string line;
                if (lines.TryTake(out line))
                {
                    commands.Run(line);
                }
                else if (lines.IsCompleted)
                {
                    break;
                }
                else
                {
                    commands.Frame();
                }
            }
            Engine.Quit();
            PlayerPrefs.Save();
            // The game's network code leaves a foreground thread running (src/Client.cs).
            Environment.Exit(0);
        }
    }
}
