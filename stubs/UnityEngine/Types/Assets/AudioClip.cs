// Stand-in for UnityEngine.AudioClip: a silent clip placeholder.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        private AudioClip()
        {
        }
    }
}
