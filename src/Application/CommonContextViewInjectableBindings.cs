/*
 * Registers two view factories as singletons in the binder passed in; without CrossContext, each
 * context that calls this gets its own instances.
 */
using BravoNor.Game;
using strange.extensions.injector.api;

namespace BravoNor.Application
{
	public class CommonContextViewInjectableBindings
	{
        public static void AddBindings(IInjectionBinder injectionBinder)
        {
			injectionBinder.Bind<CardViewFactory>().ToSingleton();
			injectionBinder.Bind<HeroViewFromGuidFactory>().ToSingleton();
        }
	}
}
