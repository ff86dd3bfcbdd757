/*
 * Declares FileReader as an implementation of IFileReader with no members of its own.
 */
namespace BravoNor.Utilities
{
    public class FileReader : IFileReader
    {
    }
}
