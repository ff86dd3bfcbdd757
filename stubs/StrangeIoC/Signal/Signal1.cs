// Stand-in for StrangeIoC strange.extensions.signal.impl.Signal<T>: a signal carrying one value.
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.impl
{
    public class Signal<T> : BaseSignal
    {
        public void AddListener(Action<T> callback)
        {
            AddDelegate(callback, false);
        }

        public void AddOnce(Action<T> callback)
        {
            AddDelegate(callback, true);
        }

        public void RemoveListener(Action<T> callback)
        {
            RemoveDelegate(callback);
        }

        public void Dispatch(T type1)
        {
            DispatchValues(new object[] { type1 }, d => ((Action<T>)d)(type1));
        }

        public override List<Type> GetTypes()
        {
            return new List<Type> { typeof(T) };
        }
    }
}
