// Stand-in for UnityEngine.AnimationEvent: the data an animation event passes to its receiver.
namespace UnityEngine
{
    public sealed class AnimationEvent
    {
        public string functionName { get; set; }
        public string stringParameter { get; set; }
        public int intParameter { get; set; }
        public float floatParameter { get; set; }
    }
}
