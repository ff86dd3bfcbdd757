namespace BravoNor.Core.Data
{
    /// <summary>
    /// Something a match reacts to (a quest goal, a tutorial message, ...) and the trigger that
    /// says which records it reacts to.
    /// </summary>
    public abstract class GameEventConfig
    {
        public GameEventTriggerConfig Trigger = new GameEventTriggerConfig();

        public GameEventTriggerConfig GetTriggerConfig()
        {
            return Trigger;
        }
    }
}
