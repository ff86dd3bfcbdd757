// Stand-in for UnityEngine.Events.UnityEvent: listeners added in code, invoked in order.
using System;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            AddDelegate(call);
        }

        public void RemoveListener(UnityAction call)
        {
            RemoveDelegate(call);
        }

        public void Invoke()
        {
            InvokePersistentCalls();
            foreach (var listener in SnapshotListeners())
            {
                ((UnityAction)listener)();
            }
        }
    }
}
