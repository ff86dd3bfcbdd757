using BravoNor.Core.Data;
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// Calls out a card the local player draws.
    /// </summary>
    public class DrawCardCalloutRecordProcessor : DataBagRecordProcessor
    {
        public DrawCardCalloutConfig Config;
        public GameEventTrigger Trigger;

        [Inject]
        public TutorialMessagePresenter Presenter { private get; set; }

        public bool ProcessesType(RecordType type)
        {
            return Trigger.IsInterestedInThis(type);
        }

        public void ProcessRecord(DataBagRecord record)
        {
            if (Trigger.ShouldTrigger(record))
            {
                Presenter.Present(MessageViewType.CALLOUT, Config.MessageKey, MessageNarrator.NARRATOR, Config.Dismiss);
            }
        }
    }
}
