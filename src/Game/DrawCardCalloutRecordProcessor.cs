using BravoNor.Core.Data;

namespace BravoNor.Game
{
    /// <summary>
    /// Calls out a card the local player draws.
    /// </summary>
    public class DrawCardCalloutRecordProcessor : TriggeredRecordProcessor<DrawCardCalloutConfig>
    {
        [Inject]
        public TutorialMessagePresenter Presenter { private get; set; }

        protected override void OnTriggered()
        {
            Presenter.Present(MessageViewType.CALLOUT, Config.MessageKey, MessageNarrator.NARRATOR, Config.Dismiss);
        }
    }
}
