// Entry point of the game server stand-in: dotnet run --project stubs/GameServer -- [--port 5180] [--assets src/Assets]
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = 5180;
            string assets = "src/Assets";
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port")
                {
                    port = int.Parse(args[i + 1]);
                }
                else if (args[i] == "--assets")
                {
                    assets = args[i + 1];
                }
            }
            using (var server = new Server(port, assets))
            {
                server.Start();
                Console.WriteLine("Game server stand-in listening on " + server.Url + " (Ctrl+C stops it)");
                var stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
                stop.WaitOne();
            }
        }
    }
}
