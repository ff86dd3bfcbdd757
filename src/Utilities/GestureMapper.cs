/*
 * Hooks TouchScript gestures so that a signal or handler fires each time the gesture reaches
 * Recognized; other state changes are ignored. The subscriptions are anonymous lambdas, so these
 * helpers give no way to remove them.
 */
using TouchScript.Gestures;


namespace BravoNor.Utilities
{
	public static class GestureMapper
	{
		public static void MapGestureToSignal(Gesture gesture, strange.extensions.signal.impl.Signal signal)
		{
			gesture.StateChanged += (object sender, GestureStateChangeEventArgs args) => {
				if (args.State == Gesture.GestureState.Recognized)
				{
					signal.Dispatch();
				}
			};
		}

		public static void MapGestureToHandler(Gesture gesture, System.Action<Gesture> handler)
		{
			gesture.StateChanged += (object sender, GestureStateChangeEventArgs args) => {
				if (args.State == Gesture.GestureState.Recognized)
				{
					handler(gesture);
				}
			};
		}
	}
}
