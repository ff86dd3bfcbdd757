namespace BravoNor.Game
{
    /// <summary>
    /// The kinds of moments a card's animator announces, each of which may show an effect visual.
    /// </summary>
    public enum AnimationEventType
    {
        None,
        Attack,
        Ability,
        Buff,
        Heal,
        Damage,
        Death
    }
}
