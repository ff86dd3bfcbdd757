using BravoNor.Core.Data;

namespace BravoNor.Game
{
    /// <summary>
    /// Shows a tutorial message. While a message that waits for a tap or a time is up, the history
    /// replay pauses; it resumes once the message has gone.
    /// </summary>
    public class TutorialMessagePresenter
    {
        [Inject]
        public FTUEMessageViewFactory ViewFactory { private get; set; }

        [Inject]
        public HistoryProcessorModel HistoryModel { private get; set; }

        [Inject]
        public ObjectLifecycleManager Destroyer { private get; set; }

        public FTUEMessageView Present(MessageViewType type, string textKey, MessageNarrator narrator, GameEventDismissConfig dismiss,
            float x = 0, float y = 0, float minimumShowSeconds = 0)
        {
            GameEventDismisser dismisser;
            FTUEMessageView view = ViewFactory.CreateView(type, textKey, dismiss, out dismisser);
            bool blocksHistory = dismisser.BlocksHistory();
            view.SetNarrator(narrator);
            view.SetPosition(x, y);
            view.GetCompleteSignal().AddOnce(() =>
            {
                Destroyer.Destroy(view.GetGameObject());
                if (blocksHistory)
                {
                    HistoryModel.Resume();
                }
            });
            if (blocksHistory)
            {
                HistoryModel.Pause();
            }
            view.Show(minimumShowSeconds);
            return view;
        }
    }
}
