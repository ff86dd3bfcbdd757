using System;
using UnityEngine;

namespace BravoNor.Cheats
{
	/// <summary>
	/// Tracks memory data
	/// </summary>
	public class MemoryPerformanceUpdater : PerformanceUpdater
	{
		// How often memory samples are taken (in seconds).
		// "0.5" means every 0.5 seconds we will take a sample
		private const double MEMORY_UPDATE_INTERVAL_IN_SECONDS = 2; // The system memory samples are taken at in seconds.

		private readonly CheatsPerformanceMetricsView View;
		private readonly int InitialGcCount;
		private readonly CheatPerformanceMemory PerformanceMemory;

		private uint ProfilerTotalAllocatedMemory;
		private long GcTotalAllocatedMemory;
		private int CurrentGcCount;
		private long ResidentMemoryUsage;
		private uint HeapSize;
		private uint UsedHeapSize;

		private DateTime LastUpdate = DateTime.Now;

		/// <summary>
		/// The GC count is recorded at construction, so the count shown is relative to when the
		/// overlay was created.
		/// </summary>
		public MemoryPerformanceUpdater(CheatsPerformanceMetricsView view)
		{
			View = view;

			PerformanceMemory = new CheatPerformanceMemeoryFactory().GetCheatPerformanceMemory();

			InitialGcCount = GetGarbageCollectionCount();
		}

		/// <summary>
		/// The costly sampling runs at most once every 2 seconds; the GC count is updated on every
		/// call.
		/// </summary>
		public void UpdateData()
		{
			// Check if we need to take a sample
			DateTime now = DateTime.Now;
			TimeSpan passed = now.Subtract(LastUpdate);
			// The comparison is strict, so at least a little more than 2 seconds must pass.
			// Because DateTime.Now is wall-clock time, a clock change can delay sampling or
			// trigger it early.
			if (passed.TotalSeconds > MEMORY_UPDATE_INTERVAL_IN_SECONDS)
			{
				LastUpdate = now;

				// Force a complete GC before sampling memory
				// GC.Collect() can allocate memory, so call it *BEFORE* sampling memory
				GC.Collect();

				// Runs after the forced collection, so these figures describe memory after garbage
				// is freed and leave out what GC.Collect allocated.
				ResidentMemoryUsage = PerformanceMemory.GetResidentMemoryUsage();

				ProfilerTotalAllocatedMemory = Profiler.GetTotalAllocatedMemory();

				// false means no further collection is requested here, since one was just forced.
				GcTotalAllocatedMemory = GC.GetTotalMemory(false);

				HeapSize = Profiler.GetMonoHeapSize();

				UsedHeapSize = Profiler.GetMonoUsedSize();
			}

			// The forced GC.Collect calls count too, so this number goes up at least once every
			// sampling interval.
			CurrentGcCount = GetGarbageCollectionCount() - InitialGcCount;
		}

		public void UpdateView()
		{
			View.ProfilerTotalAllocatedMemoryText.text = ProfilerTotalAllocatedMemory.ToString();
			View.GcTotalAllocatedMemoryText.text = GcTotalAllocatedMemory.ToString();
			View.GcCollectionCountText.text = CurrentGcCount.ToString();
			View.TotalResidentSizeText.text = ResidentMemoryUsage.ToString();
			View.UpdateText(View.UsedHeapSize, UsedHeapSize.ToString());
			View.UpdateText(View.HeapSize, HeapSize.ToString());
		}

		private int GetGarbageCollectionCount()
		{
			int count = 0;
			// Adds up the collection counts of every generation; one full collection raises the
			// total by more than one.
			for (int Generation = 0; Generation <= GC.MaxGeneration; ++Generation)
			{
				count += GC.CollectionCount(Generation);
			}

			return count;
		}
	}
}
