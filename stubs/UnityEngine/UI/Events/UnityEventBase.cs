// Stand-in for UnityEngine.Events.UnityEventBase: the listener list shared by every UnityEvent.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract class UnityEventBase
    {
        private readonly List<Delegate> Listeners = new List<Delegate>();

        protected void AddDelegate(Delegate listener)
        {
            if (listener != null)
            {
                Listeners.Add(listener);
            }
        }

        protected void RemoveDelegate(Delegate listener)
        {
            Listeners.RemoveAll(each => each.Equals(listener));
        }

        protected List<Delegate> SnapshotListeners()
        {
            return new List<Delegate>(Listeners);
        }

        public void RemoveAllListeners()
        {
            Listeners.Clear();
        }
    }
}
