/*
 * Starts a server on a given port and sends string messages.
 */
namespace BravoNor.Utilities
{
    public interface AutomationServerControllerInterface
    {
        void StartServer(int port);
        void SendMessage(string message);
    }
}
