/*
 * Builds the record processor for a play-cards quest event. It resolves a new processor from the
 * injection binder, gives it the config cast to its concrete type, and attaches a trigger built
 * from the config's trigger settings.
 */
using BravoNor.Core.Data;
using strange.extensions.injector.api;

namespace BravoNor.Game
{
    public class PlayCardsQuestEventRecordProcessorFactory : GameEventRecordProcessorFactory
    {
        [Inject]
        public IInjectionBinder Binder { private get; set; }

        [Inject]
        public GameEventTriggerFactory TriggerFactory { private get; set; }

        public DataBagRecordProcessor CreateProcessor(GameEventConfig config)
        {
            var realProcessor = Binder.GetInstance<PlayCardsQuestEventRecordProcessor>();

            // The explicit cast throws InvalidCastException if a config of any other type is
            // routed to this factory.
            realProcessor.Config = (PlayCardsQuestEventConfig) config;
            realProcessor.Trigger = TriggerFactory.CreateTrigger(config.GetTriggerConfig());

            return realProcessor;
        }
    }
}
