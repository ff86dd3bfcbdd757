/*
 * Returns a unique device id string through one parameterless method.
 */
namespace BravoNor.Common {
	public interface UniqueDeviceIdentifierProvider
	{
		string GetUniqueDeviceId();
	}
}
