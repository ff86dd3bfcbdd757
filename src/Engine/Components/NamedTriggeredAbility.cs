namespace BravoNor.Engine.Components
{
    /// <summary>
    /// Triggered abilities that quests name; the stand-in's cards have none.
    /// </summary>
    public enum NamedTriggeredAbility
    {
    }
}
