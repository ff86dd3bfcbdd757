/*
 * Builds the game event processors for the current node. The factory map is filled first. Each
 * game event config in the node is then offered to the map twice, once for the pre-animation
 * processor and once for the post-animation processor. Where the map returns a factory, the
 * processor that factory creates is added to the matching named processor, so a config can feed
 * either, both or neither.
 */
using BravoNor.Application;
using BravoNor.Core.Data;

namespace BravoNor.Game {
    public class InitializeGameEventsCommand : TimedCommand {
        [Inject(GameEventRecordProcessorKeys.PostAnimation)]
        public GameEventRecordProcessor PostAnimationRecordProcessor { private get; set; }

        [Inject(GameEventRecordProcessorKeys.PreAnimation)]
        public GameEventRecordProcessor PreAnimationRecordProcessor { private get; set; }

        [Inject]
        public CurrentNodeConfigGrabber Graboid { private get; set; }

        [Inject]
        public GameEventRecordProcessorFactoryMap GameEventRecordProcessorFactoryMap { private get; set; }
        
        protected override void OnExecute() {
            NodeConfig node = Graboid.GrabCurrentConfig();
            GameEventRecordProcessorFactoryMap.MapFactories();
            AddGameEventProcessors(node);
        }

        private void AddGameEventProcessors(NodeConfig node) {
            foreach (var config in node.GameEvents) {
                AddProcessor(config);
            }
        }

        private void AddProcessor(GameEventConfig config) {
            AddPreAnimationProcessor(config);
            AddPostAnimationProcessor(config);
        }

        private void AddPostAnimationProcessor(GameEventConfig config) {
            GameEventRecordProcessorFactory factory = GameEventRecordProcessorFactoryMap.GetPostAnimationFactory(config);
            // A null factory means the map has nothing for this config at this stage, and the
            // config is skipped for it.
            if (factory != null) {
                PostAnimationRecordProcessor.AddProcessor(factory.CreateProcessor(config));
            }
        }

        private void AddPreAnimationProcessor(GameEventConfig config) {
            GameEventRecordProcessorFactory factory = GameEventRecordProcessorFactoryMap.GetPreAnimationFactory(config);

            if (factory != null) {
                PreAnimationRecordProcessor.AddProcessor(factory.CreateProcessor(config));
            }
        }
    }
}
