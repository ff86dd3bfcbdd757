/*
 * Implements CancelableDelayHandler, which declares no members, so it holds nothing.
 */
namespace BravoNor.Engine.Utilities
{
    public class UnityCancelableDelayHandler : CancelableDelayHandler
    {
    }
}
