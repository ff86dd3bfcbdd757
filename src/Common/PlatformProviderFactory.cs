/*
 * Creates the Unity platform provider, passing it the shared define reader instance.
 */
using BravoNor.Application;

namespace BravoNor.Common
{
    public static class PlatformProviderFactory
    {
        public static IPlatformProvider CreatePlatformProvider()
        {
            return new UnityPlatformProvider(DefineReader.GetInstance());
        }
    }
}
