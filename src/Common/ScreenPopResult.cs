/*
 * Carries a popped ScreenRequest together with its layer index and two bool flags as a single
 * value-type result.
 */
namespace BravoNor.Common {
	public struct ScreenPopResult
	{
		public ScreenRequest PoppedScreen;
		public int LayerIndex;
		public bool WasLayerRemoved;
		public bool WasRemovedScreenHidden;
	}
}
