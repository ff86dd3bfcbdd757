/*
 * Queues a hero quest popup from the configuration sent with the signal, but only when the
 * HeroQuests feature toggle is enabled. The configuration's chain progress supplies both the
 * popup's chain data and its quest id.
 */
using BravoNor.Application;
using BravoNor.Utilities;

namespace BravoNor.Quests
{
    /// <summary>
    /// Payload of QueueHeroQuestPopupSignal, injected into QueueHeroQuestPopupCommand.
    /// </summary>
    public class HeroQuestPopupConfiguration
    {
        public HeroQuestChainProgress Progress;
        public QuestPopupTypeViewArg.QuestPopupType PopupType;
        public bool IsTapThrough;
    }

    public class QueueHeroQuestPopupSignal : strange.extensions.signal.impl.Signal<HeroQuestPopupConfiguration>
    {
    }

    public class QueueHeroQuestPopupCommand : HeroesCommand
    {
        [Inject]
        public HeroQuestPopupConfiguration Config { private get; set; }

        [Inject]
        public QuestPopupQueue QuestPopupQueue { private get; set; }

        [Inject]
        public FeatureTogglesInterface Toggles { private get; set; }

        public override void Execute()
        {
            if (!Toggles.IsEnabled("HeroQuests"))
            {
                return;
            }

            // Config.Progress must be set, because its CurrentQuestId is read here. TapToContinue
            // is set to true regardless of the configuration.
            var questPopupConfig = new QuestPopupConfig
            {
                QuestPopupType = Config.PopupType,
                HeroQuestChainProgress = Config.Progress,
                QuestId = Config.Progress.CurrentQuestId,
                TapToContinue = true,
            };
            this.QuestPopupQueue.QueuePopup(questPopupConfig);
        }
    }
}
