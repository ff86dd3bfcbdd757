/*
 * Returns two identifier strings through parameterless methods.
 */
namespace BravoNor.Common {
	public interface NimbleSynergyEnvironment
	{
		string GetEaDeviceId();

		string GetSynergyId();
	}
}
