/*
 * Preloads itself using a supplied ResourceInstantiator and returns nothing.
 */
namespace BravoNor.Common
{
	public interface PreloadableResource
	{
		void Preload(ResourceInstantiator instantiator);
	}
}
