/*
 * Runs a line-based JSON request server for a local test tool. StartServer binds a listener on the
 * loopback address and starts a background thread that accepts one connection at a time, reads its
 * lines and hands each one to ActionRouter, so HandleRequest runs on the main thread.
 * HandleRequest parses the RequestType, then queries or acts on the game through the injected
 * services and scene objects. It answers through Reply and SendMessage, which write to the current
 * connection's writer. That writer is shared by the two threads and guarded by a lock on this
 * object; AppQuitSignal stops the listener, which ends the background loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using BravoNor.Application;
using System.Linq;
using BravoNor.AutomationServer;
using BravoNor.Cheats;
using BravoNor.Core.Data;
using BravoNor.Core.Serialization;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Utilities;
using BravoNor.Identity;
using BravoNor.Inventory;
using BravoNor.Progression;
using BravoNor.Store;
using UnityEngine;
using UnityEngine.EventSystems;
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

        [Inject]
        public PlayAutomatedGameSignal PlayAutomatedGameSignal { private get; set; }

        [Inject]
        public ProgressionUtility ProgressionUtility { private get; set; }

        [Inject]
        public ProgressionDataService ProgressionDataService { private get; set; }

        [Inject]
        public IdentityProvider IdentityProvider { private get; set; }

        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

        [Inject]
        public CardDataProvider CardDataProvider { private get; set; }

        [Inject]
        public StoreOffersHolder StoreOffersHolder { private get; set; }

        /// <summary>
        /// Non-null only while listening: StartServer sets it and StopServer clears it.
        /// </summary>
        private TcpListener Listener;
        /// <summary>
        /// Writer of the connection being served. The server thread sets it and the main thread
        /// writes to it, both under lock(this), and it is set to null after a failed write.
        /// </summary>
        private StreamWriter Client;

        public void StartServer(int port)
        {
            // A second call while already listening does nothing.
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
                // Reset to null after a failed bind, so a later call can try again.
                Listener = null;
                return;
            }
            // The quit listener is added only after a successful bind, so StopServer has a
            // listener to stop.
            AppQuitSignal.AddListener(StopServer);
            // The listener is passed as the thread argument, so the loop keeps its own reference
            // after StopServer clears the field. As a background thread it does not keep the
            // process alive.
            new Thread(ServeClients) { IsBackground = true, Name = "AutomationServer" }.Start(Listener);
            Logger.LogDebug(LOG_CHANNEL, "Automation server listening on loopback port " + port);
        }

        public void SendMessage(string message)
        {
            // Takes the same lock the server thread takes when it swaps in a new connection's
            // writer.
            lock (this)
            {
                // With no connection the reply is dropped.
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
                    // A closed or broken connection drops the writer, so later replies are
                    // discarded until the next connection sets a new one; this includes a
                    // connection whose stream was disposed when its using block ended.
                    Client = null;
                }
            }
        }

        private void StopServer()
        {
            AppQuitSignal.RemoveListener(StopServer);
            // Stopping the listener makes the blocked AcceptTcpClient throw, and the catch in
            // ServeClients ends the loop.
            Listener.Stop();
            Listener = null;
        }

        private void ServeClients(object listener)
        {
            try
            {
                // Serves connections one after another: the next one is accepted only when reading
                // from the current one has ended.
                while (true)
                {
                    using (TcpClient tcpClient = ((TcpListener)listener).AcceptTcpClient())
                    using (var reader = new StreamReader(tcpClient.GetStream()))
                    {
                        // The new connection's writer replaces the old one, so replies go to the
                        // tool now connected.
                        lock (this)
                        {
                            Client = new StreamWriter(tcpClient.GetStream());
                        }
                        string line;
                        // ReadLine returns null when the tool closes the connection or a read
                        // fails, and that ends this connection.
                        while ((line = ReadLine(reader)) != null)
                        {
                            // Copied into a local declared inside the loop so each queued action
                            // keeps its own line; otherwise the lambda would capture the shared
                            // variable that the next read overwrites.
                            string request = line;
                            // Handed to the main thread, where scene objects and game services are
                            // used; this thread goes straight back to reading.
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
                // An I/O failure is treated as the end of the stream.
                return null;
            }
        }

        private void HandleRequest(string json)
        {
            var request = JsonWrapper.Deserialize(json) as Dictionary<string, object>;
            object typeName;
            AutomationRequestType type;
            // Example: {"RequestType":"Tap","Path":"/Canvas/Play"} parses to Tap. Text that is not
            // a JSON object, lacks RequestType or names no enum member gets an Error reply with
            // the raw text. Enum.TryParse also accepts numeric strings, and a number that matches
            // no handled case ends in default.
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
                    // The reply is written and flushed before Quit is called, so the tool receives
                    // it.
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
                    // The copy is taken under a lock on the timings dictionary, so the reply
                    // serializes a snapshot and not a dictionary that can change while it is read.
                    lock (AutomationServerData.Timings)
                    {
                        Reply(type, "Timings", new Dictionary<string, List<float>>(AutomationServerData.Timings));
                    }
                    break;
                case AutomationRequestType.Scroll:
                    // A missing Position reads as 0, which is the bottom of a vertical scroll.
                    Reply(type, "Success", Scroll(GetString(request, "Path"), GetFloat(request, "Position")));
                    break;
                case AutomationRequestType.DragAndDrop:
                    // X and Y form the drag offset from the origin; missing values read as 0.
                    Reply(type, "Success", Drag(GetString(request, "Path"), new Vector2(GetFloat(request, "X"), GetFloat(request, "Y"))));
                    break;
                case AutomationRequestType.GetAllObjects:
                    // FindObjectsOfType returns only active objects. Each is listed by its full
                    // path, so two same-named objects under the same parent give the same entry
                    // twice.
                    Reply(type, "Objects", UnityEngine.Object.FindObjectsOfType<GameObject>().Select(PathOf).ToList());
                    break;
                case AutomationRequestType.GetMessageHierarchy:
                    // The roots are the active objects without a parent; Hierarchy nests their
                    // active children by name.
                    Reply(type, "Hierarchy", Hierarchy(UnityEngine.Object.FindObjectsOfType<GameObject>().Where(go => go.transform.parent == null)));
                    break;
                case AutomationRequestType.GetUserId:
                    // UserId is null when no identity is held.
                    Reply(type, "UserId", IdentityProvider.HasIdentity() ? IdentityProvider.GetIdentity() : null);
                    break;
                case AutomationRequestType.GetUnlockedHeroes:
                    // The hero list is the keys of the local player's hero inventory.
                    Reply(type, "Heroes", PlayerInventoryHolder.GetLocalPlayerInventory().Heroes.Keys.ToList());
                    break;
                case AutomationRequestType.GetCardList:
                    var cards = new List<CardData>();
                    CardDataProvider.GetAllCards(cards);
                    // Each card is sent as Id, PrefabName, translated name, faction name and set.
                    Reply(type, "Cards", cards.Select(card => new Dictionary<string, object>
                    {
                        { "Id", card.Id }, { "PrefabName", card.PrefabName }, { "Name", LocalizationMapper.TranslateString(Game.CardTextConstants.GetName(card.PrefabName)) },
                        { "Faction", card.Faction.ToString() }, { "Set", card.Set }
                    }).ToList());
                    break;
                case AutomationRequestType.GetProgressionConfiguration:
                    Reply(type, "Progression", ProgressionDataService.GetProgressionConfig(GetString(request, "ProgressionId")));
                    break;
                case AutomationRequestType.GetOffers:
                    StoreOffers offers = StoreOffersHolder.GetStoreOffers();
                    // Offers is null when no offers are held; otherwise each placement maps to the
                    // names of its offers.
                    Reply(type, "Offers", offers == null ? null : offers.OffersByPlacement.ToDictionary(placement => placement.Key, placement => placement.Value.Select(offer => offer.Name).ToList()));
                    break;
                case AutomationRequestType.StartGame:
                    var startGame = JsonClassWrapper.Deserialize<AutomationStartGameRequest>(json);
                    // The start is accepted only when the named progression has a node with the
                    // requested NodeId. The reply goes out before the signal is dispatched, and an
                    // unknown node replies false without starting anything.
                    bool known = ProgressionUtility.GetProgressionNodesForProgressionName(startGame.ProgressionId).Exists(node => node.NodeId == startGame.NodeId);
                    Reply(type, "Success", known);
                    if (known)
                    {
                        PlayAutomatedGameSignal.Dispatch(startGame);
                    }
                    break;
                default:
                    // Screenshot: nothing renders here. Cheat: this build has no cheats. GetPackOpeningStats: no code keeps them.
                    Reply(AutomationRequestType.Error, "Error", "Unsupported request: " + type);
                    break;
            }
        }

        /// <summary>
        /// Presses the active, interactable button at the given object path.
        /// </summary>
        private bool Tap(string path)
        {
            // GameObject.Find returns only active objects; a null or empty path is treated as not
            // found.
            GameObject target = string.IsNullOrEmpty(path) ? null : GameObject.Find(path);
            Button button = target == null ? null : target.GetComponent<Button>();
            // Returns false without pressing when there is no object, no Button, or the button is
            // not interactable.
            if (button == null || !button.interactable)
            {
                return false;
            }
            button.onClick.Invoke();
            return true;
        }

        private bool Scroll(string path, float position)
        {
            GameObject target = string.IsNullOrEmpty(path) ? null : GameObject.Find(path);
            ScrollRect scrollRect = target == null ? null : target.GetComponent<ScrollRect>();
            if (scrollRect == null)
            {
                return false;
            }
            // 0 is the bottom and 1 the top; the value is applied as given.
            scrollRect.verticalNormalizedPosition = position;
            return true;
        }

        /// <summary>
        /// Drags the object at the path by the given offset through its drag handlers: begin, one drag, end.
        /// </summary>
        private bool Drag(string path, Vector2 offset)
        {
            GameObject target = string.IsNullOrEmpty(path) ? null : GameObject.Find(path);
            // At least one IDragHandler must be present; begin and end handlers are optional.
            if (target == null || target.GetComponent<IDragHandler>() == null)
            {
                return false;
            }
            // The drag starts at the origin and ends at the offset. For example, X=100 and Y=0
            // give the handlers a begin at (0,0) and a drag and end at (100,0); delta is left
            // unset.
            var data = new PointerEventData(EventSystem.current) { pressPosition = Vector2.zero, position = Vector2.zero };
            Array.ForEach(target.GetComponents<IBeginDragHandler>(), handler => handler.OnBeginDrag(data));
            data.position = offset;
            Array.ForEach(target.GetComponents<IDragHandler>(), handler => handler.OnDrag(data));
            Array.ForEach(target.GetComponents<IEndDragHandler>(), handler => handler.OnEndDrag(data));
            return true;
        }

        private static string PathOf(GameObject go)
        {
            // Builds the path from the root down, e.g. Button under Panel under the root Canvas
            // gives /Canvas/Panel/Button, the form GameObject.Find accepts.
            return go.transform.parent == null ? "/" + go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
        }

        /// <summary>
        /// The active objects by name, each with its active children.
        /// </summary>
        private static Dictionary<string, object> Hierarchy(IEnumerable<GameObject> objects)
        {
            var tree = new Dictionary<string, object>();
            foreach (GameObject go in objects)
            {
                // Siblings that share a name keep only the last one seen; an object with no active
                // children maps to an empty dictionary.
                tree[go.name] = Hierarchy(go.transform.Cast<Transform>().Select(child => child.gameObject).Where(child => child.activeSelf));
            }
            return tree;
        }

        private static float GetFloat(Dictionary<string, object> request, string key)
        {
            object value;
            // A missing key reads as 0. A present value goes through Convert.ToSingle, so a number
            // sent as a JSON integer or as a double both work.
            return request.TryGetValue(key, out value) ? Convert.ToSingle(value) : 0f;
        }

        private static string GetString(Dictionary<string, object> request, string key)
        {
            object value;
            // A missing key reads as null, which Tap, Scroll and Drag treat as not found and
            // TranslateString returns unchanged.
            return request.TryGetValue(key, out value) ? Convert.ToString(value) : null;
        }

        private void Reply(AutomationRequestType type, string key, object value)
        {
            // Every response holds RequestType plus the one given key, e.g.
            // {"RequestType":"KeepAlive","Success":true}.
            var response = new Dictionary<string, object>
            {
                { "RequestType", type.ToString() },
                { key, value }
            };
            // Sent through SendMessage, so the reply is dropped when no connection is open.
            SendMessage(JsonClassWrapper.Serialize(response));
        }
    }
}
