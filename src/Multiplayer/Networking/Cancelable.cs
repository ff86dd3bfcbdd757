/*
 * A handle for stopping a pending operation and for telling whether it is retrying.
 */
namespace BravoNor.Multiplayer.Networking
{
    public interface Cancelable
    {
        void Cancel();

        bool IsRetrying { get; }
    }
}
