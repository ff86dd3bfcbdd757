/*
 * Exception type with no members beyond those of System.Exception.
 */
namespace BravoNor.Identity
{
    public class MissingIdentityException : System.Exception
    {
    }
}
