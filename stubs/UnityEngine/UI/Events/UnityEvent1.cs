// Stand-in for UnityEngine.Events.UnityEvent<T0>: listeners added in code, invoked in order.
using System;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            AddDelegate(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            RemoveDelegate(call);
        }

        public void Invoke(T0 arg0)
        {
            // This stub skips persistent calls, which Unity invokes before these listeners.
            foreach (var listener in SnapshotListeners())
            {
                ((UnityAction<T0>)listener)(arg0);
            }
        }
    }
}
