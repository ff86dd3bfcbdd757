/*
 * Creates a WinCriteriaQuestEventRecordProcessor through the binder so its injected members are
 * filled, then casts and assigns the config. A config of any other type makes the cast throw
 * InvalidCastException.
 */
using BravoNor.Core.Data;
using strange.extensions.injector.api;

namespace BravoNor.Game
{    
    public class WinCriteriaQuestEventRecordProcessorFactory : GameEventRecordProcessorFactory
    {
        [Inject]
        public IInjectionBinder Binder { private get; set; }

        public DataBagRecordProcessor CreateProcessor(GameEventConfig config)
        {
            var processor = Binder.GetInstance<WinCriteriaQuestEventRecordProcessor>();
            processor.Config = (WinCriteriaQuestEventConfig)config;
            return processor;
        }
    }    
}
