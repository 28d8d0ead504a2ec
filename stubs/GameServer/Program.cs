// The game server stand-in's program: listens on GAME_SERVER ("host:port", default 127.0.0.1:4530)
// and reads operator commands from standard input: notice TEXT, kick NICKNAME, version X (the
// minimum client version for the next sign-ins), mail NICKNAME TEXT (an operator's mail), quit.
using System;
using System.Globalization;
using System.Net;

namespace GameServer
{
    static class Program
    {
        static void Main()
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            string setting = Environment.GetEnvironmentVariable("GAME_SERVER");
            if (string.IsNullOrEmpty(setting))
            {
                setting = "127.0.0.1:4530";
            }
            int colon = setting.LastIndexOf(':');
            string host = setting.Substring(0, colon);
            IPAddress address;
            if (!IPAddress.TryParse(host, out address))
            {
                address = Dns.GetHostAddresses(host)[0];
            }
            Server server = new Server(new IPEndPoint(address, int.Parse(setting.Substring(colon + 1))));
            server.Start();
            Console.WriteLine("Game server stand-in listening on " + server.EndPoint + ".");

            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                if (line.StartsWith("notice "))
                {
                    server.Notice(line.Substring(7));
                }
                else if (line.StartsWith("kick "))
                {
                    if (!server.Kick(line.Substring(5).Trim()))
                    {
                        Console.WriteLine("No client is signed in as " + line.Substring(5).Trim() + ".");
                    }
                }
                else if (line.StartsWith("version "))
                {
                    double version;
                    if (double.TryParse(line.Substring(8), NumberStyles.Float, CultureInfo.InvariantCulture, out version))
                    {
                        lock (server.Gate)
                        {
                            server.MinimumVersion = version;
                        }
                    }
                    else
                    {
                        Console.WriteLine("version X, as version 2");
                    }
                }
                else if (line.StartsWith("mail "))
                {
                    string[] words = line.Substring(5).Trim().Split(' ', 2);
                    if (words.Length < 2)
                    {
                        Console.WriteLine("mail NICKNAME TEXT");
                    }
                    else if (!server.Mail(words[0], words[1]))
                    {
                        Console.WriteLine("No account has the nickname " + words[0] + ".");
                    }
                }
                else if (line.Trim().Length > 0)
                {
                    Console.WriteLine("Commands: notice TEXT, kick NICKNAME, version X, mail NICKNAME TEXT, quit.");
                }
            }
            server.Stop();
        }
    }
}
