using BravoNor.Common;

namespace BravoNor.Engine
{
    /// <summary>
    /// The engine-side logger; one instance also stands for the Nimble log level changer.
    /// </summary>
    public class UnityLogger : Logger, NimbleLogLevelChanger
    {
    }
}
