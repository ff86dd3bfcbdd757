// Stand-in for UnityEngine.Networking.UnityWebRequest: the game only imports the namespace; its HTTP goes through WWW.
namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
    }
}
