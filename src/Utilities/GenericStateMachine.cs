/*
 * A table-driven state machine: each handler pairs a state and an event with a target state and an
 * action. Event first looks for a handler matching the current state and the event, then falls
 * back to global handlers that match on the event alone. Matching uses Equals, and handlers are
 * checked in the order they were added, so among duplicates the earliest wins. An event with no
 * match is ignored.
 */
using BravoNor.Engine;

using System;
using System.Collections.Generic;


namespace BravoNor.Utilities
{
	public class GenericStateMachine<TStateEnum, TEventEnum>
	{
		public TStateEnum CurrentState;
		public ChannelLogger ChannelLogger;

		private readonly List<Transition> Transitions = new List<Transition>();
		private readonly List<Transition> GlobalTransitions = new List<Transition>();

		public string LogChannel = string.Empty;

		public void AddEventHandler(TStateEnum initialState, TEventEnum stateEvent, TStateEnum newState, Action action)
		{
			Transitions.Add(
				new Transition
				{
					InitialState = initialState,
					StateEvent = stateEvent,
					NewState = newState,
					Action = action
				}
			);
		}

		/// <summary>
		/// A self-transition: the state stays the same and only the action runs.
		/// </summary>
		public void AddEventHandler(TStateEnum initialState, TEventEnum stateEvent, Action action)
		{
			Transitions.Add(
				new Transition
				{
					InitialState = initialState,
					StateEvent = stateEvent,
					NewState = initialState,
					Action = action
				}
			);
		}

		public void AddGlobalEventHandler(TEventEnum stateEvent, TStateEnum newState, Action action)
		{
			// InitialState is left at its default and is never checked for global handlers.
			GlobalTransitions.Add(
				new Transition
				{
					StateEvent = stateEvent,
					NewState = newState,
					Action = action
				}
			);
		}

		public virtual void Event(TEventEnum stateEvent)
		{
			// Handlers tied to a state take priority over global ones for the same event.
			foreach (Transition transition in Transitions)
			{
				if (transition.InitialState.Equals(CurrentState)
					&& transition.StateEvent.Equals(stateEvent))
				{
					TransitionToNextState(transition, stateEvent);
					return;
				}
			}
			foreach (Transition transition in GlobalTransitions)
			{
				if (transition.StateEvent.Equals(stateEvent))
				{
					TransitionToNextState(transition, stateEvent);
					return;
				}
			}
		}

		private void TransitionToNextState(Transition transition, TEventEnum stateEvent)
		{
			// Logs only when a logger is set and the channel name is non-empty.
			if (ChannelLogger != null && !string.IsNullOrEmpty(LogChannel))
			{
				ChannelLogger.LogVerbose(LogChannel, $"Transitioning from state:{CurrentState} to state:{transition.NewState} due to event:{stateEvent}");
			}
			// The state changes before the action runs, so an Event raised inside the action is
			// matched against the new state, and a throwing action still leaves the new state in
			// place.
			CurrentState = transition.NewState;
			transition.Action();
		}

		private class Transition
		{
			public TStateEnum InitialState;
			public TEventEnum StateEvent;
			public TStateEnum NewState;
			public Action Action;
		}
	}
}
