using BravoNor.Core.Data;
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// A hero introduces themself when the trigger fires.
    /// </summary>
    public class HeroIntroductionRecordProcessor : DataBagRecordProcessor
    {
        public HeroIntroductionConfig Config;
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
                Presenter.Present(MessageViewType.TEXT_WITH_NARRATOR, Config.MessageKey, Config.Narrator, Config.Dismiss);
            }
        }
    }
}
