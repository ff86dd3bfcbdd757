using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Tests that touch the engine stand-in's global state (player loop, PlayerPrefs, first context) run one at a time here.
    [CollectionDefinition("Engine")]
    public class EngineCollection : ICollectionFixture<EngineFolder>
    {
    }

    public sealed class EngineFolder : IDisposable
    {
        private readonly string Dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

        public EngineFolder()
        {
            EngineLoop.Configure(Dir, Dir);
        }

        public void Dispose()
        {
            Directory.Delete(Dir, true);
        }
    }
}
