// Stand-in for StrangeIoC strange.extensions.signal.impl.Signal<T, U>: a signal carrying 2 values.
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.impl
{
    public class Signal<T, U> : BaseSignal
    {
        public void AddListener(Action<T, U> callback)
        {
            AddDelegate(callback, false);
        }

        public void AddOnce(Action<T, U> callback)
        {
            AddDelegate(callback, true);
        }

        public void RemoveListener(Action<T, U> callback)
        {
            RemoveDelegate(callback);
        }

        public void Dispatch(T type1, U type2)
        {
            DispatchValues(new object[] { type1, type2 }, d => ((Action<T, U>)d)(type1, type2));
        }

        public override List<Type> GetTypes()
        {
            return new List<Type> { typeof(T), typeof(U) };
        }
    }
}
