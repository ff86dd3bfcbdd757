/*
 * Builds destroy-card quest processors. The processor is taken from the injection binder so that
 * its [Inject] properties are filled, and it is then given its config and a trigger built from
 * that config's trigger settings.
 */
using BravoNor.Core.Data;
using strange.extensions.injector.api;


namespace BravoNor.Game
{
    public class DestroyCardsQuestEventRecordProcessorFactory : GameEventRecordProcessorFactory
    {
        [Inject]
        public IInjectionBinder Binder { private get; set; }
        
        [Inject]
        public GameEventTriggerFactory TriggerFactory { private get; set; }
        
        public DataBagRecordProcessor CreateProcessor(GameEventConfig config)
        {
            var processor = Binder.GetInstance<DestroyCardsQuestEventRecordProcessor>();
            // The cast throws InvalidCastException if the config is of another type.
            processor.Config = (DestroyCardsQuestEventConfig) config;
            processor.Trigger = TriggerFactory.CreateTrigger(config.GetTriggerConfig());
            return processor;
        }
    }
}
