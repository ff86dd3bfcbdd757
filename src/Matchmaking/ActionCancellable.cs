/*
 * Adapts a delegate to the Cancelable interface: every Cancel call invokes the wrapped action, and
 * IsRetrying is always false.
 */
using System;
using BravoNor.Multiplayer.Networking;

namespace BravoNor.Matchmaking
{
    public class ActionCancellable : Cancelable
    {
        private readonly Action Action;
 
        public ActionCancellable(Action action)
        {
            Action = action;
        }

        public void Cancel()
        {
            Action.Invoke();
        }

        public bool IsRetrying
        {
            get { return false; }
        }
    }
}
