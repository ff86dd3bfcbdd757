using System;
using BravoNor.Game;

namespace BravoNor.Core.AI.Behavior
{
    /// <summary>
    /// Actions that touch the match and wait for the board are stepped once a frame.
    /// </summary>
    public class AiActionExecutionMethodDecider
    {
        public ActionExecutionMethod GetExecutionMethodForAction(Type executorType)
        {
            return ActionExecutionMethod.Coroutine;
        }
    }
}
