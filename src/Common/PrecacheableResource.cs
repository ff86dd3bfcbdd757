/*
 * Precaches itself through a given ResourceCache and takes a completion Action.
 */
namespace BravoNor.Common
{
	public interface PrecacheableResource
	{
		void Precache(ResourceCache cacher, System.Action onCached);
	}
}
