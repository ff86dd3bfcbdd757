/*
 * Registers one shared CraftBroker across contexts and maps CraftCardSignal to CraftCardCommand in
 * sequence mode, so each broker commit runs the command.
 */
using BravoNor.Application;
using strange.extensions.command.api;
using strange.extensions.injector.api;

namespace BravoNor.Crafting
{
    public class CraftingBinder : MvcsContextBinder
    {
        public static CraftingBinder GetInstance()
        {
            return new CraftingBinder();
        }

        public override void BindInjections(IInjectionBinder injectionBinder)
        {
            injectionBinder.Bind<CraftBroker>().ToSingleton().CrossContext();
        }

        public override void BindCommands(ICommandBinder commandBinder)
        {
            commandBinder.Bind<CraftCardSignal>().To<CraftCardCommand>().InSequence();
        }
    }

}
