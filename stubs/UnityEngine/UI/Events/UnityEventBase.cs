// Stand-in for UnityEngine.Events.UnityEventBase: the listener list shared by every UnityEvent, and the calls the art wires (cloned with their object).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract class UnityEventBase
    {
        private readonly List<Delegate> Listeners = new List<Delegate>();

        private List<PersistentCall> PersistentCalls = new List<PersistentCall>();

        [Serializable]
        private class PersistentCall
        {
            public Object Target;
            public string MethodName;
        }

        // A call wired in the editor: the target's parameterless method of that name, called before the listeners added in code.
        internal void AddPersistentListener(Object target, string methodName)
        {
            PersistentCalls.Add(new PersistentCall { Target = target, MethodName = methodName });
        }

        protected void InvokePersistentCalls()
        {
            foreach (PersistentCall call in PersistentCalls.ToArray())
            {
                ((Action)Delegate.CreateDelegate(typeof(Action), call.Target, call.MethodName))();
            }
        }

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
