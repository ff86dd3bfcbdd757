// Stand-in for TouchScript.Gestures.Gesture: a gesture component whose state changes raise StateChanged.
using System;
using UnityEngine;

namespace TouchScript.Gestures
{
    public class Gesture : MonoBehaviour
    {
        public enum GestureState
        {
            Possible,
            Began,
            Changed,
            Ended,
            Cancelled,
            Failed,
            Recognized = Ended
        }

        private GestureState CurrentState = GestureState.Possible;

        public event EventHandler<GestureStateChangeEventArgs> StateChanged;

        public GestureState State
        {
            get { return CurrentState; }
            protected set
            {
                CurrentState = value;
                StateChanged?.Invoke(this, new GestureStateChangeEventArgs(value));
            }
        }
    }
}
