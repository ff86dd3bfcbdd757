using BravoNor.Application;
using BravoNor.Game;
using BravoNor.GameOver;
using strange.extensions.command.api;
using strange.extensions.injector.api;

namespace BravoNor.Audio
{
	public class AudioBinder : MvcsContextBinder
	{
		/// <summary>
		/// Returns a new binder on every call, not a shared one.
		/// </summary>
		public static AudioBinder GetInstance()
		{
			return new AudioBinder();
		}

		public override void BindInjections(IInjectionBinder injectionBinder)
		{
			injectionBinder.Bind<SoundBankHandleFactory>().To<SoundBankHandleFactory>().ToSingleton().CrossContext();
			injectionBinder.Bind<PlayerSelectionSoundEffectSender>().ToSingleton().CrossContext();
			// Both signals are bound as cross-context singletons, so every context dispatches the
			// same instance that the command bindings below listen on.
			injectionBinder.Bind<LoadMenuSoundBankSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<GenericSoundSignal>().ToSingleton().CrossContext();
		}

		public override void BindCommands(ICommandBinder commandBinder)
		{
			// Each dispatch of a signal runs its bound commands, in sequence where there are two; these work only because the
			// signals are also bound for injection above.
			commandBinder.Bind<LoadMenuSoundBankSignal>().InSequence().To<LoadMenuSoundBankCommand>().To<NotifyGameOverFlowCoordinatorSoundBanksSwappedCommand>();
			commandBinder.Bind<GenericSoundSignal>().To<GenericSoundEventCommand>();
		}
	}
}
