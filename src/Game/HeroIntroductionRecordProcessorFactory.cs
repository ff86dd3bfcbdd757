/*
 * Builds hero introduction processors from event configs: each comes from the injection binder, so
 * its own injections are filled, then gets the config and a trigger made from the config's trigger
 * settings.
 */
using BravoNor.Core.Data;
using strange.extensions.injector.api;

namespace BravoNor.Game
{
    public class HeroIntroductionRecordProcessorFactory : GameEventRecordProcessorFactory
    {
        [Inject]
        public IInjectionBinder Binder { private get; set; }

        [Inject]
        public GameEventTriggerFactory TriggerFactory { private get; set; }

        public DataBagRecordProcessor CreateProcessor(GameEventConfig config)
        {
            var processor = Binder.GetInstance<HeroIntroductionRecordProcessor>();
            // A config of any other type throws InvalidCastException here.
            processor.Config = (HeroIntroductionConfig)config;
            processor.Trigger = TriggerFactory.CreateTrigger(config.GetTriggerConfig());
            return processor;
        }
    }
}
