// Stand-in for StrangeIoC strange.extensions.signal.impl.Signal<T, U, V, W>: a signal carrying 4 values.
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.impl
{
    public class Signal<T, U, V, W> : BaseSignal
    {
        public void AddListener(Action<T, U, V, W> callback)
        {
            AddDelegate(callback, false);
        }

        public void AddOnce(Action<T, U, V, W> callback)
        {
            AddDelegate(callback, true);
        }

        public void RemoveListener(Action<T, U, V, W> callback)
        {
            RemoveDelegate(callback);
        }

        public void Dispatch(T type1, U type2, V type3, W type4)
        {
            DispatchValues(new object[] { type1, type2, type3, type4 }, d => ((Action<T, U, V, W>)d)(type1, type2, type3, type4));
        }

        public override List<Type> GetTypes()
        {
            return new List<Type> { typeof(T), typeof(U), typeof(V), typeof(W) };
        }
    }
}
