// The host: does the engine's part of the start and runs the stand-in's player loop.
// Usage: dotnet run --project host -- [--frames N] [--data DIR] [--seed N] [--click NAME] [--type NAME=TEXT] ...
// --click and --type are done in the order given, each as soon as its object is found active.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.IO;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int frames = int.MaxValue;
            string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GameHost");
            Queue<KeyValuePair<string, string>> inputs = new Queue<KeyValuePair<string, string>>();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--frames": frames = int.Parse(args[i + 1]); break;
                    case "--data": data = args[i + 1]; break;
                    case "--seed": BravoNor.Engine.GameEngine.ShuffleSeed = int.Parse(args[i + 1]); break;
                    case "--click": inputs.Enqueue(new KeyValuePair<string, string>(args[i + 1], null)); break;
                    case "--type":
                        string[] parts = args[i + 1].Split(new[] { '=' }, 2);
                        inputs.Enqueue(new KeyValuePair<string, string>(parts[0], parts.Length > 1 ? parts[1] : ""));
                        break;
                    default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
                }
            }
            AppStart.Start(AppStart.FindAssets(), data);
            Stopwatch clock = Stopwatch.StartNew();
            string shown = null;
            for (int frame = 0; frame < frames && !EngineLoop.QuitRequested; frame++)
            {
                // Frames are paced to the stand-in's frame step, as the engine keeps its frame rate.
                Thread.Sleep(Math.Max(0, (int)(frame * EngineLoop.FrameStep * 1000 - clock.ElapsedMilliseconds)));
                EngineLoop.RunFrame();
                // An object is acted on a frame after it is shown, as a user sees it first (its Start has run).
                while (inputs.Count > 0 && inputs.Peek().Key == shown && AppStart.Give(inputs.Peek()))
                {
                    inputs.Dequeue();
                    shown = null;
                }
                shown = inputs.Count > 0 && GameObject.Find(inputs.Peek().Key) != null ? inputs.Peek().Key : null;
            }
            UnityEngine.Application.Quit();
            EngineLoop.RunFrame();
            foreach (KeyValuePair<string, string> input in inputs)
            {
                Console.Error.WriteLine("never found: " + input.Key);
            }
            return inputs.Count == 0 ? 0 : 1;
        }
    }
}
