/*
 * When triggered, hands the presenter every setting of its config: view type, message key,
 * narrator, dismissal, position and minimum show time, so each message is shaped by data alone.
 */
using BravoNor.Core.Data;

namespace BravoNor.Game
{
    /// <summary>
    /// Shows a tutorial message when its trigger fires.
    /// </summary>
    public class FTUEMessageRecordProcessor : TriggeredRecordProcessor<FTUEMessageConfig>
    {
        [Inject]
        public TutorialMessagePresenter Presenter { private get; set; }

        protected override void OnTriggered()
        {
            Presenter.Present(Config.ViewType, Config.MessageKey, Config.Narrator, Config.Dismiss,
                Config.PositionX, Config.PositionY, Config.MinimumShowSeconds);
        }
    }
}
