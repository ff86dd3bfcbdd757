namespace BravoNor.Game
{
    /// <summary>
    /// What the local player's input is doing.
    /// </summary>
    public enum GameInputState
    {
        WaitingForTurn,
        PlayingCards,
        DraggingCard,
        SelectTriggeredEffectSecondaryTarget
    }
}
