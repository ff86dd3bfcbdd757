/*
 * Provides the platform name as a plain string through one parameterless method.
 */
namespace BravoNor.Common {
	public interface GatsConfig
	{
		string GetPlatformName();
	}
}
