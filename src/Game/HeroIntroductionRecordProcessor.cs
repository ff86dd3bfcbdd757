using BravoNor.Core.Data;

namespace BravoNor.Game
{
    /// <summary>
    /// A hero introduces themself when the trigger fires.
    /// </summary>
    public class HeroIntroductionRecordProcessor : TriggeredRecordProcessor<HeroIntroductionConfig>
    {
        [Inject]
        public TutorialMessagePresenter Presenter { private get; set; }

        protected override void OnTriggered()
        {
            Presenter.Present(MessageViewType.TEXT_WITH_NARRATOR, Config.MessageKey, Config.Narrator, Config.Dismiss);
        }
    }
}
