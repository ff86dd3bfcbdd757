/*
 * Small generic state machine that maps a current state and an event to a new state plus a
 * callback. Transitions are kept in registration order. On each Event, the first matching
 * transition wins and the others are ignored.
 */
using System.Collections.Generic;
namespace BravoNor.Game
{
    public class AvatarStateMachine<TStateEnum, TEventEnum>
    {
        public TStateEnum CurrentState;
        protected readonly List<Transition> Transitions = new List<Transition>();

        public void AddEventHandler(TStateEnum initialState, TEventEnum stateEvent, TStateEnum newState, System.Action<ArgMeta> action)
        {
            Transitions.Add(new Transition
            {
                InitialState = initialState,
                StateEvent = stateEvent,
                NewState = newState,
                Action = action
            });
        }

        /// <summary>
        /// Registers a self-transition, so the action runs but the state stays the same.
        /// </summary>
        public void AddEventHandler(TStateEnum initialState, TEventEnum stateEvent, System.Action<ArgMeta> action)
        {
            Transitions.Add(new Transition
            {
                InitialState = initialState,
                StateEvent = stateEvent,
                NewState = initialState,
                Action = action
            });
        }

        /// <summary>
        /// The state is updated before the action runs, so the action sees the new state. An event
        /// with no transition registered for the current state does nothing.
        /// </summary>
        public void Event(TEventEnum stateEvent, ArgMeta args)
        {
            foreach (var transition in Transitions)
            {
                if (transition.InitialState.Equals(CurrentState) && transition.StateEvent.Equals(stateEvent))
                {
                    CurrentState = transition.NewState;
                    transition.Action(args);
                    break;
                }
            }
        }

        protected class Transition
        {
            public TStateEnum InitialState;
            public TEventEnum StateEvent;
            public TStateEnum NewState;
            public System.Action<ArgMeta> Action;
        }

        /// <summary>
        /// Payload for a transition action, in which each nullable field is null unless the sender
        /// filled it in.
        /// </summary>
        public class ArgMeta
        {
            public int ParameterId;
            public int? Integer;
            public bool? Boolean;
            public float? Float;
            public bool Trigger;
        }
    }
}
