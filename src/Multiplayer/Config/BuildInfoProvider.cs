namespace BravoNor.Multiplayer.Config
{
    public interface BuildInfoProvider
    {
        /// <summary>
        /// The app's version, as "major.minor.build".
        /// </summary>
        string GetBuildVersion();

        BuildEnvironment GetBuildEnvironment();
    }
}
