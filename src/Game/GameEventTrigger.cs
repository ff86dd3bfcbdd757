using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// Says which records make a game event fire.
    /// </summary>
    public interface GameEventTrigger
    {
        bool IsInterestedInThis(RecordType type);

        bool ShouldTrigger(DataBagRecord record);
    }
}
