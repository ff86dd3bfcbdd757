/*
 * Turns a dismiss config into the dismisser that waits for it, and gets each dismisser from the
 * injection binder so its own dependencies are filled.
 */
using BravoNor.Core.Data;
using strange.extensions.injector.api;

namespace BravoNor.Game
{
    public class GameEventDismisserFactory
    {
        [Inject]
        public IInjectionBinder Binder { private get; set; }

        public GameEventDismisser CreateDismisser(GameEventDismissConfig config)
        {
            switch (config.Type)
            {
                case GameEventDismissType.SECONDS:
                    var waitDismisser = Binder.GetInstance<WaitForSecondsDismisser>();
                    // Only the timed dismisser takes a value from the config, which is its wait
                    // time.
                    waitDismisser.Seconds = config.Seconds;
                    return waitDismisser;
                case GameEventDismissType.PLAY_NEXT_CARD:
                    return Binder.GetInstance<PlayNextCardDismisser>();
                case GameEventDismissType.FIGHT_BUTTON:
                    return Binder.GetInstance<TapFightButtonDismisser>();
                // Any type not listed falls back to waiting for a tap on the screen.
                default:
                    return Binder.GetInstance<TapScreenDismisser>();
            }
        }
    }
}
