// Stand-in for StrangeIoC strange.extensions.signal.impl.BaseSignal: listener lists and a dispatch that tolerates changes while it runs.
using System;
using System.Collections.Generic;
using strange.extensions.signal.api;

namespace strange.extensions.signal.impl
{
    public class BaseSignal : IBaseSignal
    {
        private readonly List<Listener> listeners = new List<Listener>();

        public void AddListener(Action<IBaseSignal, object[]> callback)
        {
            AddDelegate(callback, false);
        }

        public void AddOnce(Action<IBaseSignal, object[]> callback)
        {
            AddDelegate(callback, true);
        }

        public void RemoveListener(Action<IBaseSignal, object[]> callback)
        {
            RemoveDelegate(callback);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        public virtual List<Type> GetTypes()
        {
            return new List<Type>();
        }

        protected void AddDelegate(Delegate callback, bool once)
        {
            if (callback != null && !listeners.Exists(l => l.Callback.Equals(callback)))
            {
                listeners.Add(new Listener { Callback = callback, Once = once });
            }
        }

        protected void RemoveDelegate(Delegate callback)
        {
            listeners.RemoveAll(l => l.Callback.Equals(callback));
        }

        /// <summary>
        /// Typed listeners run before untyped ones, each group in add order with once-listeners
        /// mixed in; StrangeIoC runs once-listeners after the lasting ones, and still calls a
        /// listener removed during dispatch, which this skips.
        /// </summary>
        protected void DispatchValues(object[] values, Action<Delegate> invokeTyped)
        {
            Listener[] snapshot = listeners.ToArray();
            foreach (bool typed in new[] { true, false })
            {
                foreach (Listener listener in snapshot)
                {
                    Action<IBaseSignal, object[]> untyped = listener.Callback as Action<IBaseSignal, object[]>;
                    if ((untyped == null) != typed || !listeners.Contains(listener))
                    {
                        continue;
                    }
                    if (listener.Once)
                    {
                        listeners.Remove(listener);
                    }
                    if (untyped == null)
                    {
                        invokeTyped(listener.Callback);
                    }
                    else
                    {
                        untyped(this, values);
                    }
                }
            }
        }

        private sealed class Listener
        {
            public Delegate Callback;
            public bool Once;
        }
    }
}
