/*
 * Dismisses after Seconds of scaled game time, waiting in a coroutine on the routine runner. Stop
 * only sets a flag, which the coroutine checks when it wakes, so a stopped wait ends without
 * calling back.
 */
using System;
using System.Collections;
using BravoNor.Engine.Utilities;
using UnityEngine;

namespace BravoNor.Game
{
    public class WaitForSecondsDismisser : GameEventDismisser
    {
        public float Seconds;
        private bool Stopped;

        [Inject]
        public IRoutineRunner RoutineRunner { private get; set; }

        public void Start(Action onDismissed)
        {
            Stopped = false;
            RoutineRunner.StartCoroutine(Wait(onDismissed));
        }

        public void Stop()
        {
            Stopped = true;
        }

        public bool BlocksHistory()
        {
            // Returns true, so the history replay stays paused for the whole wait.
            return true;
        }

        private IEnumerator Wait(Action onDismissed)
        {
            yield return new WaitForSeconds(Seconds);
            if (!Stopped)
            {
                // The flag is set before the callback, so a later Stop on this wait has no further
                // effect.
                Stopped = true;
                onDismissed();
            }
        }
    }
}
