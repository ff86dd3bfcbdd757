/*
 * Writes a one-entry strings file to the cache path, loads it through
 * InitializeLocalizedStringsCommand in a minimal context, then checks the mapper and a
 * LocalizedTextSetter on a TextMeshPro label. The setter's mediator fills the label by key, and an
 * unknown key is shown as the key itself. Both the test objects and the cache file are removed
 * afterwards.
 */
using System.IO;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Utilities;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.impl;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine;
using Xunit;

namespace Game.Tests.Utilities
{
    [Collection("Engine")]
    public class LocalizationTests
    {
        private class LoadStringsSignal : Signal { }

        private class LocalizationContext : MVCSContext
        {
            public LocalizationContext(MonoBehaviour view) : base(view) { }

            protected override void addCoreComponents()
            {
                base.addCoreComponents();
                // Swapped for SignalCommandBinder so the load signal bound below runs its command
                // when dispatched.
                injectionBinder.Unbind<ICommandBinder>();
                injectionBinder.Bind<ICommandBinder>().To<SignalCommandBinder>().ToSingleton();
            }

            protected override void mapBindings()
            {
                injectionBinder.Bind<ChannelLogger>().To<ChannelLoggerServer>().ToSingleton();
                injectionBinder.Bind<FilePaths>().ToSingleton();
                injectionBinder.Bind<FileSystem>().To<FileSystemImpl>().ToSingleton();
                injectionBinder.Bind<JsonClassDeserializationWrapper>().ToSingleton();
                // Bound without ToSingleton, so each injection gets its own reader.
                injectionBinder.Bind<LocalizedStringReader>().To<AssetBundleLocalizedStringReader>();
                injectionBinder.Bind<LocalizationMapper>().ToSingleton();
                commandBinder.Bind<LoadStringsSignal>().To<InitializeLocalizedStringsCommand>();
                mediationBinder.Bind<LocalizedTextSetter>().To<LocalizedTextSetterMediator>();
            }
        }

        [Fact]
        public void CachedStringsAreShownByKeyAndAnUnknownKeyShowsItself()
        {
            var filePaths = new FilePaths();
            // The folder is created first, since File.WriteAllText does not create missing
            // directories.
            Directory.CreateDirectory(filePaths.GetLocalizedStringFolderCachePath());
            // A JSON object mapping each key to its text, which is the cache file the load command
            // reads here.
            File.WriteAllText(filePaths.GetLocalizedStringDataCachePath(), "{\"QUEST_REFRESHING\": \"Refreshing quests...\"}");
            var root = new GameObject("Root");
            var contextView = root.AddComponent<ContextView>();
            var context = new LocalizationContext(contextView);
            contextView.context = context;
            try
            {
                // The strings are loaded when this returns, since the mapper is checked right
                // after.
                context.injectionBinder.GetInstance<LoadStringsSignal>().Dispatch();
                var mapper = context.injectionBinder.GetInstance<LocalizationMapper>();
                Assert.True(mapper.HasKey("QUEST_REFRESHING"));
                Assert.False(mapper.HasKey("NO_SUCH_KEY"));

                var label = new GameObject("Label");
                label.transform.SetParent(root.transform);
                var text = label.AddComponent<TextMeshProUGUI>();
                label.AddComponent<LocalizedTextSetter>().SetKey("QUEST_REFRESHING");
                // The frame lets the mediator attach and fill the label from the key already set.
                EngineLoop.RunFrame();
                Assert.Equal("Refreshing quests...", text.text);

                label.GetComponent<LocalizedTextSetter>().SetKey("NO_SUCH_KEY");
                // Once the mediator is attached, a new key updates the text without another frame,
                // and an unknown key shows the key itself.
                Assert.Equal("NO_SUCH_KEY", text.text);
            }
            finally
            {
                Object.DestroyImmediate(root);
                // The cache file is deleted so later runs start without it.
                File.Delete(filePaths.GetLocalizedStringDataCachePath());
            }
        }
    }
}
