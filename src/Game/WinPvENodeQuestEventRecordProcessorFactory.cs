/*
 * Creates a WinPvENodeQuestEventRecordProcessor through the binder so its injected members are
 * filled, then casts and assigns the config. A config of another type throws InvalidCastException.
 */
using BravoNor.Core.Data;
using strange.extensions.injector.api;

namespace BravoNor.Game
{
    public class WinPvENodeQuestEventRecordProcessorFactory : GameEventRecordProcessorFactory
    {
        [Inject]
        public IInjectionBinder Binder { private get; set; }

        public DataBagRecordProcessor CreateProcessor(GameEventConfig config)
        {
            var processor = Binder.GetInstance<WinPvENodeQuestEventRecordProcessor>();
            processor.Config = (WinPvENodeQuestEventConfig)config;
            return processor;
        }
    }
}
