using BravoNor.Core.Data;
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// Base of the triggers: the config they read, and the record type they look at.
    /// </summary>
    public abstract class ConfigurableGameEventTrigger : GameEventTrigger
    {
        public GameEventTriggerConfig Config = new GameEventTriggerConfig();

        public virtual bool IsInterestedInThis(RecordType type)
        {
            return type == GetRecordType();
        }

        public abstract bool ShouldTrigger(DataBagRecord record);

        protected virtual RecordType GetRecordType()
        {
            return Config.RecordType;
        }

        protected bool IsConfiguredCard(DataBagRecord record)
        {
            return Config.CardGuid == 0 || record.GetInt(RecordKey.CardGuid) == Config.CardGuid;
        }
    }
}
