using System;
using System.IO;
using System.Net.Sockets;
using System.Threading.Tasks;
using BravoNor;
using BravoNor.Application;
using BravoNor.AutomationServer;
using BravoNor.Common;
using BravoNor.Core.Serialization;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Utilities;
using BravoNor.Utilities;
using Newtonsoft.Json.Linq;
using strange.extensions.context.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests.AutomationServer
{
    [Collection("Engine")]
    public class AutomationServerTests
    {
        private class StartAutomationServerSignal : Signal
        {
        }

        // The automation server as the app context binds and starts it.
        private class AutomationContext : BaseContext
        {
            public AutomationContext(MonoBehaviour view) : base(view, true) { }

            protected override Signal GetStartSignal()
            {
                return injectionBinder.GetInstance<StartAutomationServerSignal>();
            }

            protected override void mapBindings()
            {
                injectionBinder.Bind<ContextAddedSignal>().ToSingleton();
                injectionBinder.Bind<ContextRemovedSignal>().ToSingleton();
                injectionBinder.Bind<ChannelLogger>().To<ChannelLoggerServer>().ToSingleton();
                injectionBinder.Bind<IRoutineRunner>().To<RoutineRunner>().ToSingleton();
                injectionBinder.Bind<IActionRouter>().To<MainThreadActionRouter>().ToSingleton();
                injectionBinder.Bind<JsonWrapper>().ToSingleton();
                injectionBinder.Bind<JsonClassDeserializationWrapper>().ToSingleton();
                injectionBinder.Bind<AutomationServerData>().ToSingleton();
                injectionBinder.Bind<AutomationTimeRecorder>().To<AutomationTimeRecorderImpl>().ToSingleton();
                injectionBinder.Bind<LocalizationMapper>().ToValue(new LocalizationMapper()).ToInject(false);
                injectionBinder.Bind<AppQuitSignal>().ToSingleton();
                injectionBinder.Bind<AutomationServerControllerInterface>().To<AutomationServerController>().ToSingleton();
                commandBinder.Bind<StartAutomationServerSignal>()
                    .To<InitializeMainThreadActionRouterCommand>()
                    .To<AutomationServerStartCommand>();
            }
        }

        private static JObject Ask(StreamWriter writer, StreamReader reader, string request)
        {
            writer.WriteLine(request);
            Task<string> reply = reader.ReadLineAsync();
            for (int frame = 0; frame < 300 && !reply.IsCompleted; frame++)
            {
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(5);
            }
            Assert.True(reply.IsCompleted, "no reply to " + request);
            return JObject.Parse(reply.Result);
        }

        [Fact]
        public void AToolOnLoopbackTapsAButtonAndReadsTimingsUntilTheAppQuits()
        {
            var root = new GameObject("ApplicationRoot");
            var contextView = root.AddComponent<ContextView>();
            var context = new AutomationContext(contextView);
            contextView.context = context;
            var play = new GameObject("PlayButton");
            play.transform.SetParent(root.transform);
            int presses = 0;
            play.AddComponent<Button>().onClick.AddListener(() => presses++);
            try
            {
                var recorder = context.injectionBinder.GetInstance<AutomationTimeRecorder>();
                recorder.RecordTime("Load", recorder.GetCurrentTime());

                using (var client = new TcpClient("127.0.0.1", 1337))
                using (var reader = new StreamReader(client.GetStream()))
                using (var writer = new StreamWriter(client.GetStream()) { AutoFlush = true })
                {
                    Assert.True((bool)Ask(writer, reader, "{\"RequestType\":\"KeepAlive\"}")["Success"]);
                    Assert.True((bool)Ask(writer, reader, "{\"RequestType\":\"Tap\",\"Path\":\"ApplicationRoot/PlayButton\"}")["Success"]);
                    Assert.Equal(1, presses);
                    Assert.False((bool)Ask(writer, reader, "{\"RequestType\":\"Tap\",\"Path\":\"NoSuchButton\"}")["Success"]);
                    Assert.Single(Ask(writer, reader, "{\"RequestType\":\"GetLoadTimeList\"}")["Timings"]["Load"]);
                    JObject unsupported = Ask(writer, reader, "{\"RequestType\":\"Screenshot\"}");
                    Assert.Equal("Error", (string)unsupported["RequestType"]);
                    Assert.Equal("Error", (string)Ask(writer, reader, "not json")["RequestType"]);
                }

                context.injectionBinder.GetInstance<AppQuitSignal>().Dispatch();
                Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", 1337));
            }
            finally
            {
                context.injectionBinder.GetInstance<AppQuitSignal>().Dispatch();
                Object.DestroyImmediate(root);
                EngineLoop.RunFrame();
            }
        }

        [Fact]
        public void TimedJsonCallsAreRecordedOnceEachUnderTheTypeTheyHandled()
        {
            var data = new AutomationServerData();
            var json = new TimedJsonClassSerializationWrapper
            {
                TimeRecorder = new AutomationTimeRecorderImpl { AutomationServerData = data }
            };

            json.Deserialize<LocalData>(json.Serialize(new LocalData()));

            Assert.Single(data.Timings["Json/Serialize/LocalData"]);
            Assert.Single(data.Timings["Json/Deserialize/LocalData"]);
        }
    }
}
