/*
 * Picks the debug-tooling bindings based on whether cheats are enabled, and supplies the bindings
 * for the disabled case.
 */
using BravoNor.Application;
using BravoNor.Utilities;

namespace BravoNor.Cheats
{
    public class DebugBinder
    {
        public static MvcsContextBinder GetInstance(DefineReader defineReader)
        {
            if (defineReader.IsCheatsEnabled())
            {
                return new CheatsBinder();
            }
            else
            {
                return new NoCheatsBinder();
            }
        }
    }

    public class NoCheatsBinder : MvcsContextBinder
    {
        public override void BindInjections(strange.extensions.injector.api.IInjectionBinder injectionBinder)
        {
            // Cross-context singletons, so every context shares one NoCheatsConfig and one
            // DebugMenuModel.
            injectionBinder.Bind<DebugConfig>().To<NoCheatsConfig>().ToSingleton().CrossContext();
            injectionBinder.Bind<DebugMenuModel>().ToSingleton().CrossContext();
        }
    }
}
