/*
 * Stores a value and an optional enter action under each name. TransitionTo switches the current
 * name and runs that name's action, and GetCurrentState looks up the value for that name each time
 * it is called.
 */
using System;
using System.Collections.Generic;

namespace BravoNor.Multiplayer.Networking
{
    /// <summary>
    /// Named states each holding a value; entering a state runs its action, if it has one.
    /// </summary>
    public class BasicStateMachine<T>
    {
        private readonly Dictionary<string, T> States = new Dictionary<string, T>();
        private readonly Dictionary<string, Action> EnterActions = new Dictionary<string, Action>();
        private string CurrentState;

        public void Set(string name, T state, Action onEnter = null)
        {
            // Setting a name again replaces both its value and its action, and leaving out onEnter
            // clears the action.
            States[name] = state;
            EnterActions[name] = onEnter;
        }

        public void TransitionTo(string name)
        {
            if (!States.ContainsKey(name))
            {
                throw new ArgumentException("Unknown state " + name);
            }
            // The name is set before the action runs, so the action already sees the new state. A
            // null action is skipped.
            CurrentState = name;
            EnterActions[name]?.Invoke();
        }

        public T GetCurrentState()
        {
            // Before any transition, or after Clear, this returns default(T).
            return CurrentState == null ? default(T) : States[CurrentState];
        }

        public void Clear()
        {
            States.Clear();
            EnterActions.Clear();
            CurrentState = null;
        }
    }
}
