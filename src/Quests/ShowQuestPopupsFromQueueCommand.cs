/*
 * Shows every queued quest popup, then invokes the callback sent with the signal. Retain keeps the
 * command alive while popups display. OnAllPopupsDisplayed calls the callback before Release ends
 * the command.
 */
using System;
using strange.extensions.command.impl;

namespace BravoNor.Quests
{
    public class ShowQuestPopupsFromQueueSignal : strange.extensions.signal.impl.Signal<Action>
    {
    }

    public class ShowQuestPopupsFromQueueCommand : Command
    {
        [Inject]
        public Action OnComplete { private get; set; }

        [Inject]
        public QuestPopupDisplayer QuestPopupDisplayer { private get; set; }

        public override void Execute()
        {
            Retain();
            QuestPopupDisplayer.DisplayAllQueuedPopups(OnAllPopupsDisplayed);
        }

        private void OnAllPopupsDisplayed()
        {
            OnComplete();
            Release();
        }
    }
}
