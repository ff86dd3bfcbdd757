/*
 * Names that tell the main and delay executable factories apart.
 */
namespace BravoNor.Game
{
    public static class ExecutableFactoryKeys
    {
        public const string Main = "MainExecutableFactory";
        public const string Delay = "DelayExecutableFactory";
    }
}
