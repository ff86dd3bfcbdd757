/*
 * Builds a drag-card-to-lane tutorial processor for one game event config: the binder creates it
 * with its injections filled, then the config and a trigger made from the config's trigger
 * settings are assigned.
 */
using BravoNor.Core.Data;
using strange.extensions.injector.api;

namespace BravoNor.Game
{
    public class DragCardToLaneTutorialRecordProcessorFactory : GameEventRecordProcessorFactory
    {
        [Inject]
        public IInjectionBinder Binder { private get; set; }

        [Inject]
        public GameEventTriggerFactory TriggerFactory { private get; set; }

        public DataBagRecordProcessor CreateProcessor(GameEventConfig config)
        {
            var processor = Binder.GetInstance<DragCardToLaneTutorialRecordProcessor>();
            // The cast throws on a config of any other type.
            processor.Config = (DragCardToLaneTutorialConfig)config;
            processor.Trigger = TriggerFactory.CreateTrigger(config.GetTriggerConfig());
            return processor;
        }
    }
}
