// Stand-in for the game's servers (persistence, crafting, quests, multiplayer cheats and matchmaking, GATS config, content): an HttpListener on loopback routing each path the client builds to the data of the persona its auth token names.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>
    /// Every path but ping, the GATS config and the content needs the client's auth token header.
    /// Errors answer a 4xx status with {"ErrorCode", "ErrorDetail"}.
    /// </summary>
    public class Server : IDisposable
    {
        public const string AUTH_TOKEN_HEADER = "X-Pvzh-Auth-Token";
        public const string BATCH_HEADER = "X-Pvzh-Sync-Guid";

        private readonly HttpListener Listener = new HttpListener();
        private readonly string AssetsPath;

        /// <summary>
        /// The data of the first persona to sign in that is not a known player (the tests' player).
        /// </summary>
        public readonly PlayerData Player;

        public readonly Personas Personas;

        public readonly Matchmaking Matchmaking;

        public Server(int port, string assetsPath)
        {
            Url = "http://127.0.0.1:" + port + "/";
            AssetsPath = assetsPath;
            ContentPath = Path.Combine(assetsPath, "ContentServer");
            Player = new PlayerData(assetsPath);
            Personas = new Personas(assetsPath, Player);
            Matchmaking = new Matchmaking(Personas);
            Listener.Prefixes.Add(Url);
        }

        public string Url { get; private set; }

        /// <summary>
        /// The content server's folder: "content/{path}" answers the file at that path in it.
        /// </summary>
        public string ContentPath { get; set; }

        /// <summary>
        /// How long the content server takes to answer each file (none by default), as a slow connection does.
        /// </summary>
        public TimeSpan ContentDelay { get; set; }

        public void Start()
        {
            Listener.Start();
            Task.Run(Listen);
        }

        // Goes offline, keeping its data, until Start is called again.
        public void Stop()
        {
            Listener.Stop();
        }

        public void Dispose()
        {
            Listener.Close();
        }

        private async Task Listen()
        {
            while (Listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await Listener.GetContextAsync().ConfigureAwait(false);
                }
                catch (Exception)
                {
                    // A request the listener itself refused; the loop ends only when it is closed.
                    continue;
                }
                try
                {
                    Answer(context);
                }
                catch (Exception)
                {
                    // The client went away before its answer was written.
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            int status = 200;
            string body;
            string path = context.Request.Url.AbsolutePath.Trim('/');
            if (context.Request.HttpMethod == "GET" && path.StartsWith("content/"))
            {
                string content = Uri.UnescapeDataString(path.Substring("content/".Length));
                Task.Delay(ContentDelay).ContinueWith(delay => AnswerContent(context.Response, content));
                return;
            }
            try
            {
                string text;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    text = reader.ReadToEnd();
                }
                lock (Player)
                {
                    body = Route(context.Request, text).ToString(Formatting.None);
                }
            }
            catch (ServerError e)
            {
                status = e.Status;
                body = new JObject { ["ErrorCode"] = e.Code, ["ErrorDetail"] = e.Message }.ToString(Formatting.None);
            }
            catch (JsonException e)
            {
                status = 400;
                body = new JObject { ["ErrorCode"] = "InvalidParameter", ["ErrorDetail"] = "Unreadable body: " + e.Message }.ToString(Formatting.None);
            }
            catch (Exception e)
            {
                status = 500;
                body = new JObject { ["ErrorCode"] = "SERVER_ERROR", ["ErrorDetail"] = e.Message }.ToString(Formatting.None);
            }
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private JToken Route(HttpListenerRequest request, string text)
        {
            string path = request.Url.AbsolutePath.Trim('/');
            string method = request.HttpMethod;
            if (method == "GET" && path == "persistence/v1/ping")
            {
                return new JObject { ["ServerTime"] = PlayerData.Now() };
            }
            if (method == "GET" && path.StartsWith("gats/"))
            {
                return ReadGatsConfig(path.Substring("gats/".Length));
            }
            if (string.IsNullOrEmpty(request.Headers[AUTH_TOKEN_HEADER]))
            {
                throw new ServerError(401, "NOT_AUTHORIZED", "No auth token");
            }

            PlayerData player = Personas.SignIn(request.Headers[AUTH_TOKEN_HEADER]);
            string batch = request.Headers[BATCH_HEADER];
            string[] parts = path.Split('/');
            if (parts.Length == 4 && parts[0] == "multiplayer" && (parts[2] == "matchmaking" || parts[2] == "games") && method == "GET")
            {
                return parts[2] == "games" ? Matchmaking.GameStatus(parts[3]) : Matchmaking.Poll(parts[3]);
            }
            if (method == "GET" && path == "persistence/v1/playerInfo")
            {
                return player.GetPlayerInfo();
            }
            if (method != "POST")
            {
                throw new ServerError(404, "NOT_FOUND", method + " " + path);
            }
            switch (path)
            {
                case "persistence/v1/user/sync":
                    return player.SyncUser(Body(text), batch);
                case "persistence/v1/user/lookup":
                    return Personas.LookUp(Body(text));
                case "persistence/v1/pvp/sync":
                    return player.SyncPvp(Body(text));
                case "persistence/v1/pvp/friendRanks":
                    return Personas.GetFriendRanks(Body(text));
                case "persistence/v1/inventory/sync":
                    return player.SyncInventory(Body(text), batch);
                case "persistence/v1/decks/sync":
                    return player.SyncDecks(Body(text), batch);
                case "persistence/v1/inventory/clearUnviewedPacks":
                    return player.ClearUnviewedPacks();
                case "persistence/v1/inventory/commitCashPurchase":
                    return player.CommitCashPurchase(Body(text));
                case "persistence/v1/inventory/commitGemsPurchase":
                    return player.CommitGemsPurchase(Body(text));
                case "crafting/v1/craftBuy":
                    return player.Craft(Body(text), true);
                case "crafting/v1/craftSell":
                    return player.Craft(Body(text), false);
                case "quests/v1/getActiveQuests":
                    return player.GetActiveQuests(Body(text));
                case "quests/v1/progressQuests":
                    return player.ProgressQuests(Body(text), batch);
                case "quests/v1/cheat":
                    return player.CheatQuests(request.QueryString["questId"], request.QueryString["minutesTillNext"]);
                case "multiplayer/cheat/quests/v1/grantHeroChain":
                    return player.GrantHeroChain(request.QueryString["heroId"], request.QueryString["questId"]);
                case "multiplayer/cheat/quests/v1/resetAllHeroChains":
                    return player.ResetHeroChains();
            }
            if (path == "multiplayer/v1/matchmaking/find" || path == "multiplayer/v1/matchmaking/challenge")
            {
                return Matchmaking.Find(Body(text), parts[3] == "challenge");
            }
            if (parts.Length == 5 && parts[0] == "multiplayer" && parts[4] == "cancel")
            {
                return Matchmaking.Cancel(parts[3]);
            }
            if (parts.Length == 5 && parts[0] == "multiplayer" && parts[2] == "games" && parts[4] == "join")
            {
                return Matchmaking.Join(parts[3]);
            }
            if (parts.Length == 5 && parts[0] == "quests" && parts[2] == "quest" && parts[4] == "complete")
            {
                return player.CompleteQuest(parts[3]);
            }
            if (parts.Length == 5 && parts[0] == "quests" && parts[2] == "quest" && parts[4] == "refresh")
            {
                return player.RefreshQuest(parts[3]);
            }
            throw new ServerError(404, "NOT_FOUND", method + " " + path);
        }

        /// <summary>
        /// The file's bytes as they are, or 404 for a path outside the content folder or not in it.
        /// </summary>
        private void AnswerContent(HttpListenerResponse response, string path)
        {
            string folder = Path.GetFullPath(ContentPath) + Path.DirectorySeparatorChar;
            string file = Path.GetFullPath(Path.Combine(folder, path));
            byte[] bytes = file.StartsWith(folder) && File.Exists(file) ? File.ReadAllBytes(file) : null;
            response.StatusCode = bytes == null ? 404 : 200;
            bytes = bytes ?? Encoding.UTF8.GetBytes(new JObject { ["ErrorCode"] = "NOT_FOUND", ["ErrorDetail"] = "No content at " + path }.ToString(Formatting.None));
            response.ContentType = "application/octet-stream";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        /// <summary>
        /// The config served for a key is the project's default config file of that platform, with
        /// this server's content folder as each environment's asset bundle server.
        /// </summary>
        private JToken ReadGatsConfig(string key)
        {
            string name = key == "android" ? "defaultAndroidGatsConfig" : key == "ios" ? "defaultIosGatsConfig" : null;
            string file = name == null ? null : Path.Combine(AssetsPath, "Resources", name + ".json");
            if (file == null || !File.Exists(file))
            {
                throw new ServerError(404, "NOT_FOUND", "No GATS config for " + key);
            }
            JObject config = JObject.Parse(File.ReadAllText(file));
            foreach (JProperty environment in (config["environments"] as JObject)?.Properties() ?? new JProperty[0])
            {
                environment.Value["AssetBundleServerUri"] = Url + "content";
            }
            return config;
        }

        private static JObject Body(string text)
        {
            return string.IsNullOrWhiteSpace(text) ? new JObject() : JObject.Parse(text);
        }
    }
}
