// Stand-in for the game server (a host these machines lack): the standalone command. It serves
// until it reads a line "quit" or gets Ctrl+C.
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string settingsPath = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "Data", "settings.json");
            Server server = Server.Start(settingsPath);
            Console.WriteLine("Game server on ws://" + server.Settings.Host + ":" + server.Settings.Port + "/ and " + server.Settings.HttpBaseUrl + " (quit or Ctrl+C stops it)");

            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                stop.Set();
            };
            Thread reader = new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    if (line.Trim() == "quit")
                    {
                        stop.Set();
                        return;
                    }
                }
            });
            reader.IsBackground = true;
            reader.Start();

            stop.WaitOne();
            server.Stop();
            return 0;
        }
    }
}
