/*
 * Registration builds delegate chains in two dictionaries keyed by a state's short name hash.
 * Update and the public OnStateEnter and OnStateExit all route into Invoke, which finds the chain
 * by the hash of the state passed in. Update looks up the animator lazily, compares only short
 * name hashes and, on a change, fires exit for the old state before enter for the new one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Common
{
    /// <summary>
    /// Calls the actions registered for an animator state (by name hash) when the animator enters
    /// or leaves it. State changes are read from the animator's base layer each frame; state
    /// machine behaviours may also report them through OnStateEnter and OnStateExit.
    /// </summary>
    public class StateMachineBehaviourListener : MonoBehaviour
    {
        public class AnimatorEventArgs : EventArgs
        {
            public AnimatorEventArgs(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
            {
                Animator = animator;
                StateInfo = stateInfo;
                LayerIndex = layerIndex;
            }

            public Animator Animator { get; private set; }
            public AnimatorStateInfo StateInfo { get; private set; }
            public int LayerIndex { get; private set; }
        }

        /// <summary>
        /// One chain per state hash. A key whose handlers were all removed stays in the map with a
        /// null value, which Invoke skips.
        /// </summary>
        private readonly Dictionary<int, EventHandler<AnimatorEventArgs>> EnterActions = new Dictionary<int, EventHandler<AnimatorEventArgs>>();
        private readonly Dictionary<int, EventHandler<AnimatorEventArgs>> ExitActions = new Dictionary<int, EventHandler<AnimatorEventArgs>>();

        private Animator Animator;
        /// <summary>
        /// The state seen on the last change; it is only meaningful once HasCurrentState is true.
        /// </summary>
        private AnimatorStateInfo CurrentState;
        private bool HasCurrentState;

        public void SetAnimator(Animator animator)
        {
            Animator = animator;
        }

        public void RegisterEnterAction(int stateHash, EventHandler<AnimatorEventArgs> action)
        {
            Register(EnterActions, stateHash, action);
        }

        public void UnRegisterEnterAction(int stateHash, EventHandler<AnimatorEventArgs> action)
        {
            UnRegister(EnterActions, stateHash, action);
        }

        public void RegisterExitAction(int stateHash, EventHandler<AnimatorEventArgs> action)
        {
            Register(ExitActions, stateHash, action);
        }

        public void UnRegisterExitAction(int stateHash, EventHandler<AnimatorEventArgs> action)
        {
            UnRegister(ExitActions, stateHash, action);
        }

        public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // Handlers are found by stateInfo's hash alone; layerIndex only rides along in the
            // args, so a call from any layer reaches the same handlers.
            Invoke(EnterActions, new AnimatorEventArgs(animator, stateInfo, layerIndex));
        }

        public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            Invoke(ExitActions, new AnimatorEventArgs(animator, stateInfo, layerIndex));
        }

        private void Update()
        {
            // Until an animator is set or found, Update does nothing, and it retries GetComponent
            // every frame while none is there.
            if (Animator == null)
            {
                Animator = GetComponent<Animator>();
                if (Animator == null)
                {
                    return;
                }
            }
            AnimatorStateInfo state = Animator.GetCurrentAnimatorStateInfo(0);
            // Only the short name hash is compared, so a state that loops or re-enters itself
            // without passing through another state fires nothing.
            if (HasCurrentState && state.shortNameHash == CurrentState.shortNameHash)
            {
                return;
            }
            AnimatorStateInfo previousState = CurrentState;
            bool hadState = HasCurrentState;
            CurrentState = state;
            HasCurrentState = true;
            // For the first observed state there is nothing to exit, so only enter fires. Later, a
            // change from A to B fires A's exit handlers and then B's enter handlers.
            if (hadState)
            {
                OnStateExit(Animator, previousState, 0);
            }
            OnStateEnter(Animator, state, 0);
        }

        private static void Register(Dictionary<int, EventHandler<AnimatorEventArgs>> actions, int stateHash, EventHandler<AnimatorEventArgs> action)
        {
            EventHandler<AnimatorEventArgs> existing;
            actions.TryGetValue(stateHash, out existing);
            // A missing key yields null, and null plus a handler gives a one-handler chain.
            // Registering the same handler twice makes it run twice.
            actions[stateHash] = existing + action;
        }

        private static void UnRegister(Dictionary<int, EventHandler<AnimatorEventArgs>> actions, int stateHash, EventHandler<AnimatorEventArgs> action)
        {
            EventHandler<AnimatorEventArgs> existing;
            if (actions.TryGetValue(stateHash, out existing))
            {
                // Delegate subtraction drops the last matching occurrence; a hash that was never
                // registered is ignored.
                actions[stateHash] = existing - action;
            }
        }

        private void Invoke(Dictionary<int, EventHandler<AnimatorEventArgs>> actions, AnimatorEventArgs args)
        {
            EventHandler<AnimatorEventArgs> action;
            if (actions.TryGetValue(args.StateInfo.shortNameHash, out action) && action != null)
            {
                // The listener itself is passed as the sender.
                action(this, args);
            }
        }
    }
}
