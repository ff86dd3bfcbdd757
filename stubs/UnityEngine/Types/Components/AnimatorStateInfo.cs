// Stand-in for UnityEngine.AnimatorStateInfo: a state's hash and timing; every state reports a 1 s clip at normalizedTime 1 (finished).
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal AnimatorStateInfo(int stateHash)
        {
            fullPathHash = stateHash;
            shortNameHash = stateHash;
            normalizedTime = 1f;
            length = 1f;
        }

        public int fullPathHash { get; }
        public int shortNameHash { get; }
        public float normalizedTime { get; }
        public float length { get; }
    }
}
