namespace BravoNor.Multiplayer.Config
{
    /// <summary>
    /// MultiplayerDev is a local dev build, InternalDev an internal shared dev build.
    /// </summary>
    public enum BuildEnvironment
    {
        Production,
        InternalDev,
        MultiplayerDev
    }
}
