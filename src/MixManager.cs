/// <summary>
/// The game's audio mixer. This engine has no sound output, so it keeps the music and sound
/// effect volumes it is given.
/// </summary>
public class MixManager
{
    private static readonly MixManager Instance = new MixManager();

    public float MusicVolume { get; private set; }

    public float SfxVolume { get; private set; }

    public static MixManager GetInstance()
    {
        return Instance;
    }

    public void SetMusicVolume(float volume)
    {
        MusicVolume = volume;
    }

    public void SetSFXVolume(float volume)
    {
        SfxVolume = volume;
    }
}
