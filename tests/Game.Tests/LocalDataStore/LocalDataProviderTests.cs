/*
 * Checks the JSON-backed local data across simulated app runs. Each run is a fresh injection
 * binder with its own singletons, so only the file under FilePaths carries values from one run to
 * the next. One test persists some values, changes another in memory, and checks that the next run
 * sees only what was persisted; a reset then restores first-launch values. The other test plants
 * unreadable JSON and expects first-launch values.
 */
using System;
using System.IO;
using BravoNor.Application;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.LocalDataStore;
using BravoNor.Utilities;
using strange.extensions.injector.impl;
using Xunit;

namespace Game.Tests.LocalDataStore
{
    [Collection("Engine")]
    public class LocalDataProviderTests
    {
        // A fresh binder each time stands for a new run of the app.
        private static LocalDataProvider StartApp()
        {
            // A new binder means no singleton or cached data survives from the previous run.
            var binder = new InjectionBinder();
            binder.Bind<FilePaths>().ToSingleton();
            binder.Bind<FileSystem>().To<FileSystemImpl>().ToSingleton();
            binder.Bind<JsonClassDeserializationWrapper>().ToSingleton();
            binder.Bind<LocalDataProvider>().To<JsonLocalDataProvider>().ToSingleton();
            return binder.GetInstance<LocalDataProvider>();
        }

        [Fact]
        public void PersistedDataIsWhatTheNextRunReadsAndResetBringsBackFirstLaunchValues()
        {
            var provider = StartApp();
            // Resetting first keeps a file left by another test from affecting the values read.
            provider.ResetAndPersistLocalData();
            LocalData data = provider.GetLocalData();
            data.SfxVolume = 0.25f;
            data.SeenCards.Add(42);
            data.PvpFaction = FactionType.Zombies;
            data.LastQuestRefresh = new DateTime(2020, 1, 2, 3, 4, 5, DateTimeKind.Utc);
            provider.PersistLocalData();
            // Changed only after persisting, so the next run must still read the first-launch
            // volume of 1.
            data.MusicVolume = 0f;

            LocalData nextRun = StartApp().GetLocalData();
            Assert.Equal(0.25f, nextRun.SfxVolume);
            Assert.Equal(new[] { 42 }, nextRun.SeenCards);
            Assert.Equal(FactionType.Zombies, nextRun.PvpFaction);
            Assert.Equal(data.LastQuestRefresh, nextRun.LastQuestRefresh);
            Assert.Equal(1f, nextRun.MusicVolume);

            StartApp().ResetAndPersistLocalData();
            LocalData afterReset = StartApp().GetLocalData();
            Assert.Equal(1f, afterReset.SfxVolume);
            Assert.Empty(afterReset.SeenCards);
            Assert.Equal(FactionType.Plants, afterReset.PvpFaction);
        }

        [Fact]
        public void AnUnreadableFileGivesFirstLaunchValues()
        {
            var filePaths = new FilePaths();
            // Overwrites the local data file with text that is not valid JSON before the next run
            // reads it.
            File.WriteAllText(filePaths.PersistentDataPath + "/LocalData.json", "{ not json");

            LocalData data = StartApp().GetLocalData();

            Assert.Equal(1f, data.SfxVolume);
            Assert.True(data.SendNotifications);
        }
    }
}
