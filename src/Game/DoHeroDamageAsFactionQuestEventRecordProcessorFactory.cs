/*
 * Builds hero-damage quest processors. The instance comes from the binder so its injected
 * properties are filled, then it receives the cast config and a trigger created from the config's
 * trigger settings.
 */
using BravoNor.Core.Data;
using strange.extensions.injector.api;


namespace BravoNor.Game
{
    public class DoHeroDamageAsFactionQuestEventRecordProcessorFactory : GameEventRecordProcessorFactory
    {
        [Inject]
        public IInjectionBinder Binder { private get; set; }
        
        [Inject]
        public GameEventTriggerFactory TriggerFactory { private get; set; }
        
        public DataBagRecordProcessor CreateProcessor(GameEventConfig config)
        {
            var processor = Binder.GetInstance<DoHeroDamageAsFactionQuestEventRecordProcessor>();
            // The cast throws InvalidCastException if the config is of another type.
            processor.Config = (DoHeroDamageAsFactionQuestEventConfig) config;
            processor.Trigger = TriggerFactory.CreateTrigger(config.GetTriggerConfig());
            return processor;
        }
    }
}
