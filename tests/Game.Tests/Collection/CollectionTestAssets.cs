/*
 * Points the engine loop at the repository's src/Assets for the length of one test body, then
 * restores the previous data path. The persistent data path is passed through unchanged both
 * times.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Game.Tests.Collection
{
    // Runs a test body with the engine stand-in reading the shipped src/Assets.
    public static class CollectionTestAssets
    {
        public static string ShippedAssets([CallerFilePath] string file = "")
        {
            // CallerFilePath supplies this source file's path, and three levels up from its folder
            // is the repository root, whatever the working directory is.
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "../../../src/Assets"));
        }

        public static void WithShippedAssets(Action test)
        {
            string assets = Application.dataPath, persistent = Application.persistentDataPath;
            EngineLoop.Configure(ShippedAssets(), persistent);
            try
            {
                test();
            }
            finally
            {
                EngineLoop.Configure(assets, persistent);
            }
        }
    }
}
