// Stand-in for StrangeIoC strange.extensions.signal.impl.Signal: a signal without values.
using System;

namespace strange.extensions.signal.impl
{
    public class Signal : BaseSignal
    {
        public void AddListener(Action callback)
        {
            AddDelegate(callback, false);
        }

        public void AddOnce(Action callback)
        {
            AddDelegate(callback, true);
        }

        public void RemoveListener(Action callback)
        {
            RemoveDelegate(callback);
        }

        public void Dispatch()
        {
            // Untyped listeners get an empty array; StrangeIoC passes null.
            DispatchValues(new object[0], d => ((Action)d)());
        }
    }
}
