using BravoNor.Application;

namespace BravoNor.Multiplayer.Config
{
    /// <summary>
    /// Reads the version from the engine; debug and editor builds count as internal dev builds.
    /// </summary>
    public class UnityBuildInfoProvider : BuildInfoProvider
    {
        [Inject]
        public DefineReader DefineReader { private get; set; }

        public string GetBuildVersion()
        {
            return UnityEngine.Application.version;
        }

        public BuildEnvironment GetBuildEnvironment()
        {
            return DefineReader.IsDebug() ? BuildEnvironment.InternalDev : BuildEnvironment.Production;
        }
    }
}
