namespace BravoNor.Game
{
    /// <summary>
    /// The heal visual every card avatar has.
    /// </summary>
    public class HealEffectVisualFactory : EffectVisualFactory
    {
        public HealEffectVisualFactory()
        {
            EventType = AnimationEventType.Heal;
        }
    }
}
