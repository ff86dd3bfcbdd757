/*
 * Creates a GATSClient whose throttle file lives in the persistent data folder; both the bare file
 * name and the combined path are passed to the client.
 */
using System.IO;
using LanroNix.Utilities;
using BravoNor.Application;
using BravoNor.Multiplayer.Networking;

namespace BravoNor.Common
{
    public class GatsFactory
    {
		[Inject]
		public FilePaths FilePaths { private get; set; }

        public virtual GATSClient CreateGats(string inGameThrottleFile, IHttp http, ILog logger, string gatsUrl = "")
        {
			string throttleFilePath = Path.Combine(FilePaths.PersistentDataPath, inGameThrottleFile);
			return new GATSClient(inGameThrottleFile, http, logger, gatsUrl, throttleFilePath);
        }
    }
}
