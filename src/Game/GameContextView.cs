using strange.extensions.context.impl;

namespace BravoNor.Game
{
    /// <summary>
    /// The root of the match screen: creates the match's context.
    /// </summary>
    public class GameContextView : ContextView
    {
        private void Awake()
        {
            var gameContext = new GameContext(this);
            context = gameContext;
            gameContext.Start();
        }

        /// <summary>
        /// The match's assets are let go before its context goes.
        /// </summary>
        protected override void OnDestroy()
        {
            var gameContext = context as GameContext;
            if (gameContext != null)
            {
                gameContext.injectionBinder.GetInstance<GameScreenClosedSignal>().Dispatch();
            }
            base.OnDestroy();
        }
    }
}
