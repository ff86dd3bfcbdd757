/*
 * Reports whether an account link exists and returns that account's id as a string.
 */
namespace BravoNor.Common
{
	public interface FacebookInfoProvider
	{
		bool IsFacebookConnected();

		string GetFacebookId();
	}
}
