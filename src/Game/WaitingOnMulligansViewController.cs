/*
 * Shows and hides a text-only message while waiting on mulligans, and IsShowing makes repeated
 * Show or Hide calls do nothing. Show builds the view from the factory with click dismissal and
 * places it at y 1.5. Hide asks the view to hide and destroys its game object only when its
 * complete signal fires.
 */
using BravoNor.Common;
using BravoNor.Game;
using BravoNor.Core.Data;

namespace BravoNor.Game
{
    public class WaitingOnMulligansViewController
    {
        private const string MESSAGE_TEXT_KEY = "WAITING_ON_MULLIGANS";
        private const float MESSAGE_POSITION_Y = 1.5f;

        [Inject] public FTUEMessageViewFactory ViewFactory { private get; set; }
        [Inject] public ObjectLifecycleManager DestroyerOfObjects { private get; set; }
        private bool IsShowing;
        private FTUEMessageView MessageView;

        public void Show()
        {
            if (!IsShowing)
            {
                IsShowing = true;
                ShowMessageView();
            }
        }

        public void Hide()
        {
            if (IsShowing)
            {
                IsShowing = false;
                HideMessageView();
            }
        }

        private void HideMessageView()
        {
            // The listener is added before Hide, so the complete signal is not missed if it fires
            // during the call.
            MessageView.GetCompleteSignal().AddListener(HandleMessageViewHidden);
            MessageView.Hide();
        }

        private void ShowMessageView()
        {
            GameEventDismissConfig config = new GameEventDismissConfig()
            {
                Type = GameEventDismissType.CLICK
            };
            MessageView = ViewFactory.CreateView(MessageViewType.TEXT_ONLY, MESSAGE_TEXT_KEY, config);
            MessageView.SetNarrator(MessageNarrator.NARRATOR);
            MessageView.SetPosition(0, MESSAGE_POSITION_Y);

            //Added so not to have it magically disappear when we are not ready for it to disappear.
            MessageView.Show(2 );
        }

        private void HandleMessageViewHidden()
        {
            // Removing the listener first keeps it from running again for this view.
            MessageView.GetCompleteSignal().RemoveListener(HandleMessageViewHidden);

            DestroyerOfObjects.Destroy(MessageView.GetGameObject());
        }
    }
}
