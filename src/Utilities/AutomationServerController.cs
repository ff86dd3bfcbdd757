using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using BravoNor.Application;
using BravoNor.AutomationServer;
using BravoNor.Core.Serialization;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Utilities;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Utilities
{
    /// <summary>
    /// Lets a test tool on this machine drive the game: it listens on the loopback address only,
    /// takes one JSON request a line, carries it out on the main thread and answers with one JSON
    /// line. One tool is served at a time; the port closes when the app quits.
    /// </summary>
    public class AutomationServerController : AutomationServerControllerInterface
    {
        private const string LOG_CHANNEL = LogChannels.COMMANDS;

        [Inject]
        public IActionRouter ActionRouter { private get; set; }

        [Inject]
        public JsonWrapper JsonWrapper { private get; set; }

        [Inject]
        public JsonClassDeserializationWrapper JsonClassWrapper { private get; set; }

        [Inject]
        public AutomationServerData AutomationServerData { private get; set; }

        [Inject]
        public LocalizationMapper LocalizationMapper { private get; set; }

        [Inject]
        public AppQuitSignal AppQuitSignal { private get; set; }

        [Inject]
        public ChannelLogger Logger { private get; set; }

        private TcpListener Listener;
        private StreamWriter Client;

        public void StartServer(int port)
        {
            if (Listener != null)
            {
                return;
            }
            try
            {
                Listener = new TcpListener(IPAddress.Loopback, port);
                Listener.Start();
            }
            catch (SocketException e)
            {
                Logger.LogWarning(LOG_CHANNEL, string.Format("Automation server could not listen on port {0}: {1}", port, e.Message));
                Listener = null;
                return;
            }
            AppQuitSignal.AddListener(StopServer);
            new Thread(ServeClients) { IsBackground = true, Name = "AutomationServer" }.Start(Listener);
            Logger.LogDebug(LOG_CHANNEL, "Automation server listening on loopback port " + port);
        }

        public void SendMessage(string message)
        {
            lock (this)
            {
                if (Client == null)
                {
                    return;
                }
                try
                {
                    Client.WriteLine(message);
                    Client.Flush();
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException)
                {
                    Client = null;
                }
            }
        }

        private void StopServer()
        {
            AppQuitSignal.RemoveListener(StopServer);
            Listener.Stop();
            Listener = null;
        }

        private void ServeClients(object listener)
        {
            try
            {
                while (true)
                {
                    using (TcpClient tcpClient = ((TcpListener)listener).AcceptTcpClient())
                    using (var reader = new StreamReader(tcpClient.GetStream()))
                    {
                        lock (this)
                        {
                            Client = new StreamWriter(tcpClient.GetStream());
                        }
                        string line;
                        while ((line = ReadLine(reader)) != null)
                        {
                            string request = line;
                            ActionRouter.RouteActionToMainThread(() => HandleRequest(request));
                        }
                    }
                }
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException)
            {
                // The listener was stopped.
            }
        }

        private static string ReadLine(StreamReader reader)
        {
            try
            {
                return reader.ReadLine();
            }
            catch (IOException)
            {
                return null;
            }
        }

        private void HandleRequest(string json)
        {
            var request = JsonWrapper.Deserialize(json) as Dictionary<string, object>;
            object typeName;
            AutomationRequestType type;
            if (request == null || !request.TryGetValue("RequestType", out typeName) || !Enum.TryParse(Convert.ToString(typeName), out type))
            {
                Reply(AutomationRequestType.Error, "Error", "Not a request: " + json);
                return;
            }

            switch (type)
            {
                case AutomationRequestType.KeepAlive:
                    Reply(type, "Success", true);
                    break;
                case AutomationRequestType.Quit:
                    Reply(type, "Success", true);
                    UnityEngine.Application.Quit();
                    break;
                case AutomationRequestType.Tap:
                    Reply(type, "Success", Tap(GetString(request, "Path")));
                    break;
                case AutomationRequestType.GetLocalizedText:
                    Reply(type, "Text", LocalizationMapper.TranslateString(GetString(request, "Key")));
                    break;
                case AutomationRequestType.GetLoadTimeList:
                    lock (AutomationServerData.Timings)
                    {
                        Reply(type, "Timings", new Dictionary<string, List<float>>(AutomationServerData.Timings));
                    }
                    break;
                default:
                    Reply(AutomationRequestType.Error, "Error", "Unsupported request: " + type);
                    break;
            }
        }

        /// <summary>
        /// Presses the active, interactable button at the given object path.
        /// </summary>
        private bool Tap(string path)
        {
            GameObject target = string.IsNullOrEmpty(path) ? null : GameObject.Find(path);
            Button button = target == null ? null : target.GetComponent<Button>();
            if (button == null || !button.interactable)
            {
                return false;
            }
            button.onClick.Invoke();
            return true;
        }

        private static string GetString(Dictionary<string, object> request, string key)
        {
            object value;
            return request.TryGetValue(key, out value) ? Convert.ToString(value) : null;
        }

        private void Reply(AutomationRequestType type, string key, object value)
        {
            var response = new Dictionary<string, object>
            {
                { "RequestType", type.ToString() },
                { key, value }
            };
            SendMessage(JsonClassWrapper.Serialize(response));
        }
    }
}
