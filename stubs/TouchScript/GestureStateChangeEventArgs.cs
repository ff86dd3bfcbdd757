// Stand-in for TouchScript.Gestures.GestureStateChangeEventArgs: the state a gesture has just entered.
using System;

namespace TouchScript.Gestures
{
    public class GestureStateChangeEventArgs : EventArgs
    {
        public GestureStateChangeEventArgs(Gesture.GestureState state)
        {
            State = state;
        }

        public Gesture.GestureState State { get; private set; }
    }
}
