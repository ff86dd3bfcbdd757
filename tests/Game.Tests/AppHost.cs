using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using BravoNor.Application;
using AppContext = BravoNor.Application.AppContext;
using BravoNor.Common;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.Identity;
using BravoNor.NetworkRequest;
using BravoNor.Progression;
using UnityEngine;

namespace Game.Tests
{
    // Starts the app as the host does (with the game server stand-in on a free loopback port), for the job tests.
    public sealed class AppHost : IDisposable
    {
        private readonly string Data;

        // The engine's folders before the app started, given back on Dispose.
        private readonly string[] Before;

        public AppHost() : this(null)
        {
        }

        // firstScene creates the first scene's objects besides ApplicationRoot, before the app starts.
        public AppHost(Action firstScene) : this(null, Path.Combine(Path.GetTempPath(), "app-host-" + Guid.NewGuid().ToString("N")),
            new[] { UnityEngine.Application.dataPath, UnityEngine.Application.persistentDataPath }, firstScene)
        {
        }

        private AppHost(GameServer.Server server, string data, string[] before, Action firstScene = null)
        {
            Data = data;
            Before = before;
            string assets = Host.AppStart.FindAssets();
            if (server == null)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                server = new GameServer.Server(port, assets);
                server.Start();
            }
            Server = server;
            UnityEngine.Application.logMessageReceived += RecordException;
            Environment.SetEnvironmentVariable(ServerEnvironment.SERVER_URL_VARIABLE, Server.Url);
            EngineLoop.Reset();
            firstScene?.Invoke();
            Host.AppStart.Start(assets, Data);
            Context = (AppContext)GameObject.Find("ApplicationRoot").GetComponent<AppContextView>().context;
        }

        // A player who has won the first-time-user match and done its tutorial, launching the app again:
        // the first launch records that (and the tags given) through the game's own services, the second one starts on the same data and server.
        // Without the tutorial tag, the player is still to meet the deck-builder tutorial.
        public static AppHost StartReturningPlayer(bool tutorialCompleted = true, params UserTag[] tags)
        {
            return StartReturningPlayer(null, tutorialCompleted, tags);
        }

        // The same, with the first scene's objects besides ApplicationRoot in both launches.
        public static AppHost StartReturningPlayer(Action firstScene, bool tutorialCompleted, params UserTag[] tags)
        {
            AppHost first = new AppHost(firstScene);
            ScreenLoader screens = first.Get<ScreenLoader>();
            if (!first.RunUntil(() => screens.GetTopScreen() != null))
            {
                throw new TimeoutException("The first launch showed no screen.");
            }
            first.Get<ProgressionUtility>().SetGameConfigWithFtueProgression();
            ProgressionNode node = first.Get<GameConfig>().ProgressionNode;
            PvEProgressTracker progress = first.Get<PvEProgressTracker>();
            progress.RecordWin(node.ProgressionId, node.NodeIndex);
            progress.Save();
            UserService user = first.Get<UserService>();
            if (tutorialCompleted)
            {
                user.Tag(UserTag.Tutorial1Completed);
            }
            Array.ForEach(tags, tag => user.Tag(tag));
            user.Save();
            AppHost next = first.Relaunch(firstScene);
            next.RunUntil(() => next.Get<ScreenLoader>().GetTopScreen() != null);
            return next;
        }

        // The app quit and started again on the same data folder and server.
        public AppHost Relaunch(Action firstScene = null)
        {
            Stop();
            return new AppHost(Server, Data, Before, firstScene);
        }

        public GameServer.Server Server { get; }

        // The exceptions logged since this launch started (an exception in the log of a passing job is a failure).
        public List<string> Exceptions { get; } = new List<string>();

        public AppContext Context { get; }

        public T Get<T>()
        {
            return Context.injectionBinder.GetInstance<T>();
        }

        public string TopScreen()
        {
            return Get<ScreenLoader>().GetTopScreen().Name;
        }

        // Waits until the screen is on top with its view, and answers the view.
        public T Shown<T>(string screen) where T : UnityEngine.Object
        {
            T view = null;
            Xunit.Assert.True(RunUntil(() => TopScreen() == screen && (view = UnityEngine.Object.FindObjectOfType<T>()) != null), TopScreen());
            return view;
        }

        public bool RunUntil(Func<bool> condition, int maxFrames = 900)
        {
            // The servers answer on other threads: the frames take at least their real time, as in the host.
            // The condition is asked once a frame, and not again after it holds (a click may be the condition).
            System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
            bool met = condition();
            for (int i = 0; (i < maxFrames || clock.Elapsed.TotalSeconds < maxFrames * EngineLoop.FrameStep) && !met; i++)
            {
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(i % 10 == 0 ? 1 : 0);
                met = condition();
            }
            return met;
        }

        // As a user does, acts on an object one frame after it is shown (its Start has run).
        public bool Give(string objectName, string text = null)
        {
            if (!RunUntil(() => GameObject.Find(objectName) != null))
            {
                return false;
            }
            EngineLoop.RunFrame();
            return RunUntil(() => Host.AppStart.Give(new KeyValuePair<string, string>(objectName, text)));
        }

        private void RecordException(string message, string trace, LogType type)
        {
            if (type == LogType.Exception)
            {
                Exceptions.Add(message + "\n" + trace);
            }
        }

        private void Stop()
        {
            UnityEngine.Application.logMessageReceived -= RecordException;
            UnityEngine.Application.Quit();
            EngineLoop.Reset();
            EngineLoop.RunFrame();
        }

        public void Dispose()
        {
            Stop();
            Server.Dispose();
            if (Directory.Exists(Data))
            {
                Directory.Delete(Data, true);
            }
            EngineLoop.Configure(Before[0], Before[1]);
        }
    }
}
