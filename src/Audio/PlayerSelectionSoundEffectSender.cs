namespace BravoNor.Audio
{
    /// <summary>
    /// Bound for the player-selection sound effects of the audio module; nothing calls it.
    /// </summary>
    public class PlayerSelectionSoundEffectSender
    {
    }
}
