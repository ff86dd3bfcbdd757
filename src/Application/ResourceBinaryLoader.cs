/*
 * Empty implementation of BinaryLoader, which itself declares no members.
 */
namespace BravoNor.Application
{
    public class ResourceBinaryLoader : BinaryLoader
    {
    }
}
