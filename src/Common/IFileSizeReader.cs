/*
 * Returns a file's size as a long, looked up by a URI string.
 */
namespace BravoNor.Common
{
	public interface IFileSizeReader
	{
		long GetFileSize(string uri);
	}
}
