// Stand-in for StrangeIoC strange.extensions.signal.impl.Signal<T, U, V>: a signal carrying 3 values.
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.impl
{
    public class Signal<T, U, V> : BaseSignal
    {
        public void AddListener(Action<T, U, V> callback)
        {
            AddDelegate(callback, false);
        }

        public void AddOnce(Action<T, U, V> callback)
        {
            AddDelegate(callback, true);
        }

        public void RemoveListener(Action<T, U, V> callback)
        {
            RemoveDelegate(callback);
        }

        public void Dispatch(T type1, U type2, V type3)
        {
            DispatchValues(new object[] { type1, type2, type3 }, d => ((Action<T, U, V>)d)(type1, type2, type3));
        }

        public override List<Type> GetTypes()
        {
            return new List<Type> { typeof(T), typeof(U), typeof(V) };
        }
    }
}
