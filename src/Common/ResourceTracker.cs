/*
 * Counts references per resource path and has ResourceLoader unload a path once its count drops to
 * zero, removing it from the table. Incrementing starts an unseen path at 1; decrementing an
 * untracked path changes nothing.
 */
using BravoNor.Engine;
using System.Collections.Generic;

namespace BravoNor.Common
{
    public class ResourceTracker
    {
        private readonly Dictionary<string, int> TrackedResources = new Dictionary<string, int>();

        [Inject]
        public ResourceLoader ResourceLoader { private get; set; }

        [Inject]
        public ChannelLogger Logger { private get; set; }

        public void IncrementReferenceCount(string resourcePath)
        {
            int refCount;
            TrackedResources.TryGetValue(resourcePath, out refCount); //out var will set itself to 0 if TryGetValue fails

            // The first call for a path stores 1, and each further call adds one.
            TrackedResources[resourcePath] = refCount + 1;
        }

        public int DecrementResourceCount(string resourcePath)
        {
            // On a miss TryGetValue overwrites -1 with 0, so an untracked path returns 0 and
            // nothing is unloaded.
            int refCount = -1;

            if (TrackedResources.TryGetValue(resourcePath, out refCount))
            {
                // Example: a count of 2 becomes 1 and stays tracked; a count of 1 becomes 0 and is
                // removed and unloaded.
                TrackedResources[resourcePath] = --refCount;
                Logger.LogDebug("RESOURCE_LOADING", () => string.Format("Setting Ref Count For {0} to {1}", resourcePath, refCount));
                UnloadResourceIfUnused(resourcePath, refCount);
            }

            return refCount;
        }

        private void UnloadResourceIfUnused(string resourcePath, int refCount)
        {
            // A negative count is logged as an error but still falls into the unload branch below.
            if (refCount < 0)
            {
                Logger.LogError("RESOURCE_LOADING", () => string.Format("Invalid reference count for {0} of {1}", resourcePath, refCount));
            }

            // Removing the entry means a later increment starts again at 1.
            if (refCount <= 0)
            {
                TrackedResources.Remove(resourcePath);
                ResourceLoader.UnloadAsset(resourcePath);
            }
        }
    }
}
