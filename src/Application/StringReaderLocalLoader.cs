/*
 * Empty implementation of the StringReaderLoader interface, which declares no members.
 */
namespace BravoNor.Application
{
    public class StringReaderLocalLoader : StringReaderLoader
    {
    }
}
