namespace BravoNor.Audio
{
    /// <summary>
    /// Bound for the sound bank handles of the audio module; nothing asks it for one.
    /// </summary>
    public class SoundBankHandleFactory
    {
    }
}
