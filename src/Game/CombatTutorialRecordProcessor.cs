using BravoNor.Core.Data;

namespace BravoNor.Game
{
    /// <summary>
    /// Explains combat when its trigger fires; the fight waits for the message.
    /// </summary>
    public class CombatTutorialRecordProcessor : TriggeredRecordProcessor<CombatTutorialConfig>
    {
        [Inject]
        public TutorialMessagePresenter Presenter { private get; set; }

        protected override void OnTriggered()
        {
            Presenter.Present(MessageViewType.TEXT_WITH_NARRATOR, Config.MessageKey, MessageNarrator.NARRATOR, Config.Dismiss);
        }
    }
}
