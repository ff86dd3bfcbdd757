/*
 * Checks per-channel log thresholds, capturing Unity's logMessageReceived to see what is written.
 * A threshold set with the last argument true survives a fresh binder, one set with false falls
 * back to DEBUG, and ClearSavedLogLevels drops saved thresholds.
 */
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Engine;
using strange.extensions.injector.impl;
using UnityEngine;
using Xunit;

namespace Game.Tests.Common
{
    [Collection("Engine")]
    public class ChannelLoggingTests
    {
        // A fresh binder stands for a new run of the app.
        private static ChannelLogger StartApp(out LogLevelChanger levels)
        {
            var binder = new InjectionBinder();
            // Binding both keys to one singleton makes each key resolve to the same instance, and
            // the next line does the same for the level changer.
            binder.Bind<ChannelLogger>().Bind<ChannelLoggerServer>().To<ChannelLoggerServer>().ToSingleton();
            binder.Bind<UnityChannelLogger>().Bind<LogLevelChanger>().To<UnityChannelLogger>().ToSingleton();
            levels = binder.GetInstance<LogLevelChanger>();
            return binder.GetInstance<ChannelLogger>();
        }

        [Fact]
        public void AChannelWritesFromItsThresholdUpAndASavedThresholdLastsUntilCleared()
        {
            var written = new List<string>();
            UnityEngine.Application.LogCallback capture = (text, stack, type) => written.Add(type + " " + text);
            UnityEngine.Application.logMessageReceived += capture;
            try
            {
                LogLevelChanger levels;
                ChannelLogger logger = StartApp(out levels);
                // Clearing first keeps thresholds saved by earlier runs out of this check.
                levels.ClearSavedLogLevels();
                int built = 0;
                levels.SetThreshold(LogChannels.NET, ChannelLoggerLevel.WARNING, true);
                levels.SetThreshold(LogChannels.PVP, ChannelLoggerLevel.ERROR, false);
                // The message is given as a function. built staying at 0 shows it is never built
                // for a level below the channel's threshold.
                logger.LogDebug(LogChannels.NET, () => { built++; return "hidden"; });
                logger.LogWarning(LogChannels.NET, "shown");
                logger.LogWarning(LogChannels.PVP, "hidden");
                Assert.Equal(new[] { "Warning [NET][WARNING] shown" }, written);
                Assert.Equal(0, built);

                StartApp(out levels);
                Assert.Equal(ChannelLoggerLevel.WARNING, levels.GetThreshold(LogChannels.NET));
                Assert.Equal(ChannelLoggerLevel.DEBUG, levels.GetThreshold(LogChannels.PVP));

                levels.ClearSavedLogLevels();
                StartApp(out levels);
                Assert.Equal(ChannelLoggerLevel.DEBUG, levels.GetThreshold(LogChannels.NET));
            }
            finally
            {
                UnityEngine.Application.logMessageReceived -= capture;
            }
        }
    }
}
