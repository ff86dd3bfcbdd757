using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
    /// <summary>
    /// Turns raw Escape key state into one dispatch per press, ignoring a key that was already down
    /// when counting began.
    /// </summary>
    public class AndroidBackButtonView : View
    {
        public Signal BackButtonDetector = new Signal();
        private bool EscapeKeyHandled;
        private int EscapeKeyDownCounter;
        private bool FirstWake = true;

        public void Update()
        {
            // At most one dispatch per press: after dispatching, EscapeKeyHandled stays true until
            // the key is released and the counter returns to zero.
            if (WeThinkWeDontNeedToDoAnything())
                return;

            BackButtonDetector.Dispatch();
            ResetState();
        }

        void ResetState()
        {
            EscapeKeyHandled = true;
        }

        bool WeThinkWeDontNeedToDoAnything()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
                EscapeKeyDownCounter++;

            // A release seen without a matching press is not counted, so the counter never goes
            // negative.
            if (Input.GetKeyUp(KeyCode.Escape) && EscapeKeyDownCounter > 0)
                EscapeKeyDownCounter--;

            // Counter at zero while the key is still held means the press was not counted, so it
            // is ignored and the handled flag is cleared for the next press.
            if (EscapeKeyDownCounter == 0 && Input.GetKey(KeyCode.Escape))
            {
                EscapeKeyHandled = false;
                return true;
            }

            //    We don't want to do anything, if the back button hasn't initially been pressed. This
            //    happens if the app crashes, gets restarted, and the user hits back (not through user intent).
            if (EscapeKeyDownCounter == 0)
            {
                EscapeKeyHandled = false;
                return true;
            }

            if (EscapeKeyHandled)
                return true;

            return false;
        }

        public void OnApplicationPause(bool pause)
        {
            if (pause)
            {
                return;
            }

            // Unfortunately OnApplicationPause(false) gets called the first time
            // the app starts up as well. This very first time we don't want to
            // count that as a real escape key down as it will break our logic.
            if (FirstWake)
            {
                FirstWake = false;
                return;
            }

            // On resume, a press counted before pausing never got its release, so the counter is
            // brought back to zero here.
            if (EscapeKeyDownCounter == 1)
            {
                EscapeKeyDownCounter--;
            }
        }
    }
}
