/*
 * Keys for choosing between the cheat and Nimble platform store service injections.
 */
namespace BravoNor.Store
{
    public enum PlatformStoreServiceNamedInjection
    {
        CheatPlatformStoreService,
        NimblePlatformStoreService
    }
}
