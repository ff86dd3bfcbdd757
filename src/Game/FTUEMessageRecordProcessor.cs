using BravoNor.Core.Data;
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// Shows a tutorial message when its trigger fires.
    /// </summary>
    public class FTUEMessageRecordProcessor : DataBagRecordProcessor
    {
        public FTUEMessageConfig Config;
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
                Presenter.Present(Config.ViewType, Config.MessageKey, Config.Narrator, Config.Dismiss,
                    Config.PositionX, Config.PositionY, Config.MinimumShowSeconds);
            }
        }
    }
}
