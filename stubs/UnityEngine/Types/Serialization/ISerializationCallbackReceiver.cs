// Stand-in for UnityEngine.ISerializationCallbackReceiver: hooks called around (de)serialization, e.g. by JsonUtility.
namespace UnityEngine
{
    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }
}
