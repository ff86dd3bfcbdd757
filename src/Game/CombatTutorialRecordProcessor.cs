using BravoNor.Core.Data;
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// Explains combat when its trigger fires; the fight waits for the message.
    /// </summary>
    public class CombatTutorialRecordProcessor : DataBagRecordProcessor
    {
        public CombatTutorialConfig Config;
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
                Presenter.Present(MessageViewType.TEXT_WITH_NARRATOR, Config.MessageKey, MessageNarrator.NARRATOR, Config.Dismiss);
            }
        }
    }
}
