using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Assets.Entities;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    // The game as a player starts it: the server stand-in on free loopback ports, the first scene as
    // Start builds it, and the frame loop run until the main panel is up. One boot for all tests.
    public sealed class GameSession : IDisposable
    {
        public const float Frame = 1f / 30f;

        public GameServer.Server Server { get; private set; }
        public string Folder { get; private set; }

        // What the game and its stand-ins logged since the boot began.
        readonly List<string> _log = new List<string>();

        public GameSession()
        {
            Application.logMessageReceived += (message, stackTrace, type) =>
            {
                lock (_log) _log.Add(message);
            };
            Folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            var resources = Path.Combine(Folder, "Resources");
            var serverData = Path.Combine(Folder, "server");
            Directory.CreateDirectory(resources);
            Directory.CreateDirectory(serverData);
            var port = FreePort();
            var httpPort = FreePort();
            foreach (var file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources")))
            {
                File.Copy(file, Path.Combine(resources, Path.GetFileName(file)));
            }
            foreach (var file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Data")))
            {
                File.Copy(file, Path.Combine(serverData, Path.GetFileName(file)));
            }
            Replace(Path.Combine(resources, "ServerSettings.json"), "47801", port.ToString(), "47802", httpPort.ToString());
            Replace(Path.Combine(serverData, "settings.json"), "47801", port.ToString(), "47802", httpPort.ToString());
            Environment.SetEnvironmentVariable("GAME_RESOURCES", resources);
            Environment.SetEnvironmentVariable("GAME_PERSISTENT_DATA", Path.Combine(Folder, "persistent"));

            Server = GameServer.Server.Start(Path.Combine(serverData, "settings.json"));
            // The tests share one farm: the neighbour acts on it only where a test asks him to.
            Server.Settings.NeighbourActsAfterSeconds = 0;
            // As Start does: the game's assemblies loaded, so that the scene's scripts are found by name.
            AppDomain.CurrentDomain.Load("Game");
            AppDomain.CurrentDomain.Load("Plugins");
            Start.Program.BuildScene(SceneManager.GetActiveScene().name, LoadSceneMode.Single);
            // A2: the first launch's intro, passed as a player passes it.
            const string intro = "UI Root/GameIntro(Clone)";
            RunUntil(() => HostLoop.FindByPath(intro + "/NewMailInteractiveButton") != null, 30);
            Wait(2);
            Host(Start.Program.Click(intro + "/NewMailInteractiveButton"));
            Wait(4);
            Host(Start.Program.Drag(intro + "/MailContentScroll", intro + "/PivotForCheckTicketScrollObject"));
            Wait(1);
            Host(Start.Program.Click(intro + "/ConfirmNameChangingButton"));
            RunUntil(() => Toolbox.Instance != null && Toolbox.Instance.ContentIsLoaded, 60);
            // A2, B5: after the first load the name given in the intro is the player's.
            RunUntil(() => Toolbox.Instance.PlayerObserverData.PlayerData.Nickname == PlayerData.TrimPlayerNickname(PlayerPrefsData.PlayerNickname), 20);
            // The loading screen, which takes every touch while it is shown, goes.
            RunUntil(() => HostLoop.FindByPath("DefaultLoaderScreen(Clone)") == null || !HostLoop.FindByPath("DefaultLoaderScreen(Clone)").activeInHierarchy, 10);
        }

        // The server stand-in started again on its ports, as after it was stopped (A5).
        public void StartServerAgain()
        {
            Server = GameServer.Server.Start(Path.Combine(Folder, "server", "settings.json"));
        }

        // Runs one of the host's typed commands, a step a frame, as Start does.
        public void Host(IEnumerator command)
        {
            while (command.MoveNext()) HostLoop.RunFrame(Frame);
            HostLoop.RunFrame(Frame);
        }

        public Toolbox Toolbox
        {
            get { return Toolbox.Instance; }
        }

        // Runs frames until the condition holds; fails after the given seconds of real time (the
        // server stand-in answers in real time).
        public void RunUntil(Func<bool> condition, float seconds)
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (clock.Elapsed.TotalSeconds < seconds)
            {
                if (condition()) return;
                HostLoop.RunFrame(Frame);
                System.Threading.Thread.Sleep(2);
            }
            Assert.True(condition(), "not reached in " + seconds + " s:\n" + HostLoop.DescribeTree(null));
        }

        public void Wait(float seconds)
        {
            for (var i = 0; i < (int)(seconds / Frame); i++) HostLoop.RunFrame(Frame);
        }

        public string Tree()
        {
            return HostLoop.DescribeTree(null);
        }

        // Whether a line logged (since the given count of lines) is such.
        public bool Logged(Func<string, bool> line, int since = 0)
        {
            lock (_log) return _log.Skip(since).Any(line);
        }

        public int LogCount
        {
            get { lock (_log) return _log.Count; }
        }

        public void Dispose()
        {
            Server.Stop();
        }

        static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        static void Replace(string path, params string[] pairs)
        {
            var text = File.ReadAllText(path);
            for (var i = 0; i < pairs.Length; i += 2) text = text.Replace(pairs[i], pairs[i + 1]);
            File.WriteAllText(path, text);
        }
    }

    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<GameSession>
    {
    }
}
