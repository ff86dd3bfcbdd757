/*
 * Lets any holder of text be updated through a single SetText method that takes a string.
 */
namespace BravoNor.Common {
	public interface SettableText
	{
		void SetText(string text);
	}
}
