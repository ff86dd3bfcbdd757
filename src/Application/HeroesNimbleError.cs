/*
 * Error contract exposing a code, a reason and a domain, with a nested cause error that can form a
 * chain.
 */
namespace BravoNor.Application
{
    public interface HeroesNimbleError
    {
        bool IsNull();
        uint GetCode();
        string GetReason();
        HeroesNimbleError GetCause();
        string GetDomain();
    }
}
