using System;

namespace BravoNor.Engine.Utilities
{
    /// <summary>
    /// Hands actions from any thread on to the main thread once Initialize has run.
    /// </summary>
    public interface IActionRouter
    {
        void Initialize();

        void RouteActionToMainThread(Action mainThreadAction);
    }
}
