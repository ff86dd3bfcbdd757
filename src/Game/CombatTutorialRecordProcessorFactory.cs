/*
 * Builds a combat tutorial processor from a game event config. The binder supplies an injected
 * instance, which then gets the config and a trigger built from the config's trigger settings.
 */
using BravoNor.Core.Data;
using strange.extensions.injector.api;

namespace BravoNor.Game
{
    public class CombatTutorialRecordProcessorFactory : GameEventRecordProcessorFactory
    {
        [Inject]
        public IInjectionBinder Binder { private get; set; }

        [Inject]
        public GameEventTriggerFactory TriggerFactory { private get; set; }

        public DataBagRecordProcessor CreateProcessor(GameEventConfig config)
        {
            var processor = Binder.GetInstance<CombatTutorialRecordProcessor>();
            // This cast throws if the config is of any other type.
            processor.Config = (CombatTutorialConfig)config;
            processor.Trigger = TriggerFactory.CreateTrigger(config.GetTriggerConfig());
            return processor;
        }
    }
}
