// Stand-in for the game server (a host these machines lack): the standalone command. It serves
// until it reads a line "quit" or gets Ctrl+C; a line "maintenance <seconds>" puts it under
// technical work for those seconds.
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
            Console.WriteLine("Game server on ws://" + server.Settings.Host + ":" + server.Settings.Port + "/ and " + server.Settings.HttpBaseUrl + " (quit or Ctrl+C stops it; maintenance <seconds>)");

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
                    string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    int seconds;
                    if (line.Trim() == "quit")
                    {
                        stop.Set();
                        return;
                    }
                    if (words.Length == 2 && words[0] == "maintenance" && int.TryParse(words[1], out seconds))
                    {
                        server.StartMaintenance(seconds);
                        Console.WriteLine("Technical work for " + seconds + " s");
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
