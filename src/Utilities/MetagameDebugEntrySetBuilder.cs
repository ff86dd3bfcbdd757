/*
 * Adds two metagame debug menu entries. One is an action that dispatches the Swrve campaign update
 * signal. The other is a toggle that ties the auto deck builder's verbose flag to the log
 * threshold of the DECKBUILDER channel.
 */
using BravoNor.Core;
using BravoNor.Engine;
using BravoNor.Game;
using BravoNor.Swrve;

namespace BravoNor.Utilities
{
    /// <summary>Sets of debug menu entries used for metagame</summary>
    public class MetagameDebugEntrySetBuilder : DebugEntrySetBuilder
    {
        [Inject]
        public UpdateSwrveCampaignsSignal UpdateSwrveCampaignsSignal
        {
            private get;
            set;
        }

        [Inject]
        public AutoDeckBuilder AutoDeckBuilder
        {
            private get;
            set;
        }

        [Inject]
        public LogLevelChanger ChannelLogger
        {
            private get;
            set;
        }

        public MetagameDebugEntrySetBuilder()
        {
        }

        public void AddEntries(DebugMenuEntrySet entrySet)
        {
            entrySet.AddActionEntry ("Metagame/Update Swrve Campaigns", () => 
            {
                // The callback passed along with the signal does nothing.
                UpdateSwrveCampaignsSignal.Dispatch(x => {});
            });

            entrySet.AddToggleEntry ("Auto Deck Builder/Logging", AutoDeckBuilder.VerboseLogging, updatedValue => 
            {
                // Turning the toggle on lets DECKBUILDER messages through from Debug level, and
                // turning it off raises the threshold to Critical. The toggle's starting value is
                // read from VerboseLogging when the entry is added.
                ChannelLoggerLevel newLevel = updatedValue ? ChannelLoggerLevel.Debug : ChannelLoggerLevel.Critical;
                AutoDeckBuilder.VerboseLogging = updatedValue;
                ChannelLogger.SetThreshold("DECKBUILDER", newLevel, false);
            });
        }
    }
}
