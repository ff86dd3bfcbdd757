// Stand-in for UnityEngine.RuntimeAnimatorController: an animator controller asset placeholder without clips.
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        protected RuntimeAnimatorController()
        {
        }
    }
}
