namespace BravoNor.Core.Data
{
    /// <summary>
    /// Explains combat as the lanes start fighting.
    /// </summary>
    public class CombatTutorialConfig : GameEventConfig
    {
        public string MessageKey;
        public GameEventDismissConfig Dismiss = new GameEventDismissConfig();
    }
}
