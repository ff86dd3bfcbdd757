/*
 * Runs an AI player's turn one queued action at a time, driven by repeated UpdatePlay calls.
 * StartPlay fills the AiActionQueue. Each UpdatePlay either advances the active executor or peeks
 * the next descriptor and builds an executor for it. An action is dequeued, and its executor and
 * descriptor are returned to the InstanceManager, only after it finishes. A stopwatch restarted
 * for each action raises a thinking indicator after three seconds and sets
 * AiContext.AbortCurrentAction once a faction or debug time limit passes.
 */
using System;
using System.Diagnostics;
using BravoNor.Core.AI;
using BravoNor.Core.AI.AiActions;
using BravoNor.Core.AI.Behavior;
using BravoNor.Core.Services.AI;
using BravoNor.Cheats;
using UnityEngine;
using strange.extensions.signal.impl;
using BravoNor.Core.Animation;
using BravoNor.Core.Data;
using BravoNor.Engine;
using BravoNor.CopernicusEvents;
using UnityThreading;
using BravoNor.Core.Utilities;
using BravoNor.Core.Services;
using BravoNor.Engine.Performance;
using BravoNor.Core.Application.PerfCategories;
using BravoNor.Multiplayer;

namespace BravoNor.Game
{
    public class UnityThreadedAiPlayerBehaviorRunner : PlayerBehaviorRunner
    {
        /// <summary>
        /// Elapsed time on the per-action stopwatch after which the thinking indicator is
        /// dispatched.
        /// </summary>
        private const int MILLISECONDS_BEFORE_SHOWING_THINKING_INDICATOR = 3000;

        private ActionExecutionMethod ActiveActionExecutionMethod;
        private ActionThread ActiveThread;
        private AiActionExecutor ActiveExecutor;
        private FactionType ActivePlayerFaction;
        private Stopwatch ProgressStopwatch;

        [Inject] public InstanceManager Instances { private get; set; }
        [Inject] public AiActionQueue AiActionQueue { private get; set; }
        [Inject] public AiActionGenerator AiActionGenerator { private get; set; }
        [Inject] public AiActionExecutorFactory AiActionExecutorFactory { private get; set; }
        [Inject] public AiActionExecutionMethodDecider AiActionExecutionMethodDecider { private get; set; }
        [Inject] public PerfTracker PerfTracker { private get; set; }
        [Inject] public ShowAiProgressIndicatorSignal ShowAiProgressIndicatorSignal { private get; set; }
        [Inject] public AiContext AiContext { private get; set; }
        [Inject] public EntityModel EntityModel { private get; set; }
        [Inject] public AiConfigurationFactory AiConfigurationFactory { private get; set; }
        [Inject] public DebugConfig DebugConfig { private get; set; }
        [Inject] public ChannelLogger ChannelLogger { private get; set; }

        /// <summary>
        /// Resetting the tracker here creates the stopwatch that UpdateExecution reads and clears
        /// any abort flag left from an earlier turn.
        /// </summary>
        public virtual void StartPlay(int playerId)
        {
            ResetProgressTracker();

            ActivePlayerFaction = FactionUtils.GetFactionType(EntityModel, playerId);

            ChannelLogger.LogDebug("AI", () => "AiPlayerBehaviorRunner StartPlay for PlayerId: " + playerId + ", faction: " + ActivePlayerFaction);

            AiActionGenerator.EnqueueAiActions(playerId);
        }

        /// <summary>
        /// Returns true only when no action is active and the queue is empty. After an action
        /// completes, the queue is checked again in the same call, so the next action starts
        /// without waiting for another update.
        /// </summary>
        public virtual bool UpdatePlay()
        {
            if (ActiveExecutor != null)
            {
                var updateExecutionComplete = UpdateExecution();
                if (!updateExecutionComplete)
                {
                    return false;
                }

                CompleteExecution();
            }

            if (AiActionQueue.HasAction())
            {
                // The descriptor is only peeked here; it stays at the head of the queue until
                // CompleteExecution dequeues it.
                var behaviorActions = AiActionQueue.PeekAction();

                StartExecution(behaviorActions);

                return false;
            }
            else
            {
                ShowAiProgressIndicatorSignal.Dispatch(false);
                return true;
            }
        }



        /// <summary>
        /// Each action gets a fresh stopwatch, so the time limits apply per action rather than per
        /// turn.
        /// </summary>
        private void StartExecution(AiActionDescriptor descriptor)
        {
            ResetProgressTracker();

            ActiveExecutor = AiActionExecutorFactory.CreateExecutorForDescriptor(descriptor);
            ActiveActionExecutionMethod = AiActionExecutionMethodDecider.GetExecutionMethodForAction(ActiveExecutor.GetType());

            ChannelLogger.LogDebug("AI", () => "AiPlayerBehaviorRunner StartExecution for Action: " + descriptor + ", using execution method: " + ActiveActionExecutionMethod);

            PerfTracker.StartEvent(typeof(AI), descriptor.GetType(), () => descriptor.ToDebugString());

            switch (ActiveActionExecutionMethod)
            {
                case ActionExecutionMethod.Thread:
                    // The lambda reads the ActiveExecutor field when it runs. That field stays set
                    // while the thread lives, because CompleteExecution runs only after IsAlive is
                    // false.
                    ActiveThread = UnityThreadHelper.CreateThread(args => ExecuteActionWorkerThread(ActiveExecutor), true, "AiThread");
                    break;
                default:
                    //nothing
                    break;
            }
        }

        /// <summary>
        /// The debug flags take precedence. Speedy returns 500 ms, and slow returns float.MaxValue,
        /// which no elapsed time exceeds. Otherwise the faction's configured seconds are scaled to
        /// milliseconds, so 8 seconds gives 8000.
        /// </summary>
        private float GetMillisecondsToWaitBeforeAbortingAi()
        {
            if (DebugConfig.UseSpeedyDumbAI)
            {
                return 500;
            }

            if (DebugConfig.UseSlowBrilliantAI)
            {
                return float.MaxValue;
            }

            return AiConfigurationFactory.GetAiConfigurationForFaction(ActivePlayerFaction).GetSecondsBeforeAbortingCalculation() * 1000;
        }

        // returns true if the executor is complete
        private bool UpdateExecution()
        {
            if (ProgressStopwatch.ElapsedMilliseconds > MILLISECONDS_BEFORE_SHOWING_THINKING_INDICATOR)
            {
                ShowAiProgressIndicatorSignal.Dispatch(true);
            }

            if (ProgressStopwatch.ElapsedMilliseconds > GetMillisecondsToWaitBeforeAbortingAi())
            {
                // The warning is logged only on the first update past the limit; later updates
                // find the flag already set.
                if (!AiContext.AbortCurrentAction)
                {
                    ChannelLogger.LogWarning("AI", "AI taking too long, aborting current thought process...");
                }
                AiContext.AbortCurrentAction = true;
            }

            switch (ActiveActionExecutionMethod)
            {
                // Runs the executor to completion inside this one call, so for this method the
                // time checks above run only once, before the loop.
                case ActionExecutionMethod.TightLoop:
                    while (!ActiveExecutor.IsDone())
                    {
                        ActiveExecutor.UpdateAction();
                    }

                    return true;

                // At most one UpdateAction per call, so the work is spread across calls to
                // UpdatePlay.
                case ActionExecutionMethod.Coroutine:
                    if (!ActiveExecutor.IsDone())
                    {
                        ActiveExecutor.UpdateAction();
                    }

                    return ActiveExecutor.IsDone();

                case ActionExecutionMethod.Thread:
                    // The worker thread does the stepping; this only polls whether it has exited.
                    return !ActiveThread.IsAlive;

            }

            // Any other execution method is treated as already finished.
            return true;
        }

        /// <summary>
        /// Logs before dequeuing, so the message names the action that just finished. The executor
        /// and descriptor go back to Instances, and EndEvent closes the perf event opened in
        /// StartExecution.
        /// </summary>
        private void CompleteExecution()
        {
            ChannelLogger.LogDebug("AI", () => "AiPlayerBehaviorRunner CompleteExecution for Action: " + AiActionQueue.PeekAction());

            ActiveThread = null;

            Instances.Return(ActiveExecutor);
            ActiveExecutor = null;

            AiActionDescriptor descriptor = AiActionQueue.DeqeueueAction();
            Instances.Return(descriptor);

            PerfTracker.EndEvent();
        }

        private void ResetProgressTracker()
        {
            ProgressStopwatch = Stopwatch.StartNew();
            ShowAiProgressIndicatorSignal.Dispatch(false);
            AiContext.AbortCurrentAction = false;
        }

        /// <summary>
        /// Steps the given executor until it reports done, on the thread created in StartExecution.
        /// </summary>
        private void ExecuteActionWorkerThread(AiActionExecutor action)
        {
            while (!action.IsDone())
            {
                action.UpdateAction();
            }
        }
    }
}
