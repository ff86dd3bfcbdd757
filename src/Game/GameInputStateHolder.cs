/*
 * One mutable input state, shared where injected; starts as WaitingForTurn.
 */
namespace BravoNor.Game
{
    public class GameInputStateHolder
    {
        public GameInputState GameInputState = GameInputState.WaitingForTurn;
    }
}
