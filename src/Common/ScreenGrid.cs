using System.Collections.Generic;

namespace BravoNor.Common
{
	/// <summary>
	/// The screens by layer. Overlays open a new layer on top; within a layer only the last screen is
	/// visible and the ones before it are kept hidden until it goes.
	/// </summary>
	public class ScreenGrid
	{
		public class ScreenLayer
		{
			public readonly List<ScreenRequest> ScreenRequests = new List<ScreenRequest>();
		}

		private readonly List<ScreenLayer> Layers = new List<ScreenLayer>();

		public int GetNumberOfActiveLayers()
		{
			return Layers.Count;
		}

		public ScreenLayer GetLayer(int layerIndex)
		{
			return Layers[layerIndex];
		}

		public ScreenRequest GetVisibleScreenOnLayer(int layerIndex)
		{
			List<ScreenRequest> screens = Layers[layerIndex].ScreenRequests;
			return screens[screens.Count - 1];
		}

		public int GetLayerIndex(ScreenRequest screen)
		{
			return Layers.FindIndex(layer => layer.ScreenRequests.Contains(screen));
		}

		/// <summary>
		/// Returns the index of the new layer.
		/// </summary>
		public int AddLayer(ScreenRequest screen)
		{
			Layers.Add(new ScreenLayer());
			return AddToTopLayer(screen);
		}

		/// <summary>
		/// Opens the first layer when there is none.
		/// </summary>
		public int AddToTopLayer(ScreenRequest screen)
		{
			if (Layers.Count == 0)
			{
				Layers.Add(new ScreenLayer());
			}
			Layers[Layers.Count - 1].ScreenRequests.Add(screen);
			return Layers.Count - 1;
		}

		/// <summary>
		/// A layer left empty is removed, which moves the layers above it down by one.
		/// </summary>
		public ScreenPopResult Remove(ScreenRequest screen)
		{
			int layerIndex = GetLayerIndex(screen);
			List<ScreenRequest> screens = Layers[layerIndex].ScreenRequests;
			bool wasHidden = screens[screens.Count - 1] != screen;
			screens.Remove(screen);
			if (screens.Count == 0)
			{
				Layers.RemoveAt(layerIndex);
			}
			return new ScreenPopResult
			{
				PoppedScreen = screen,
				LayerIndex = layerIndex,
				WasLayerRemoved = screens.Count == 0,
				WasRemovedScreenHidden = wasHidden
			};
		}
	}
}
