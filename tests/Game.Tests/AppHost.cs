using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using BravoNor.Application;
using AppContext = BravoNor.Application.AppContext;
using BravoNor.NetworkRequest;
using UnityEngine;

namespace Game.Tests
{
    // Starts the app as the host does (with the game server stand-in on a free loopback port), for the job tests.
    public sealed class AppHost : IDisposable
    {
        private readonly string Data = Path.Combine(Path.GetTempPath(), "app-host-" + Guid.NewGuid().ToString("N"));

        public AppHost()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string assets = Host.AppStart.FindAssets();
            Server = new GameServer.Server(port, assets);
            Server.Start();
            Environment.SetEnvironmentVariable(ServerEnvironment.SERVER_URL_VARIABLE, Server.Url);
            EngineLoop.Reset();
            Host.AppStart.Start(assets, Data);
            Context = (AppContext)GameObject.Find("ApplicationRoot").GetComponent<AppContextView>().context;
        }

        public GameServer.Server Server { get; }

        public AppContext Context { get; }

        public T Get<T>()
        {
            return Context.injectionBinder.GetInstance<T>();
        }

        public bool RunUntil(Func<bool> condition, int maxFrames = 900)
        {
            for (int i = 0; i < maxFrames && !condition(); i++)
            {
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(i % 10 == 0 ? 1 : 0);
            }
            return condition();
        }

        public bool Give(string objectName, string text = null)
        {
            return RunUntil(() => Host.AppStart.Give(new KeyValuePair<string, string>(objectName, text)));
        }

        public void Dispose()
        {
            UnityEngine.Application.Quit();
            EngineLoop.Reset();
            EngineLoop.RunFrame();
            Server.Dispose();
            Directory.Delete(Data, true);
        }
    }
}
