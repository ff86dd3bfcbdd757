// Stand-in for StrangeIoC strange.extensions.mediation.impl.MediationBinding: a view type and its mediator types, in bind order.
using System;
using System.Collections.Generic;
using strange.extensions.mediation.api;

namespace strange.extensions.mediation.impl
{
    public class MediationBinding : IMediationBinding
    {
        public List<Type> mediators { get; } = new List<Type>();

        public IMediationBinding To<T>()
        {
            return To(typeof(T));
        }

        public IMediationBinding To(Type mediatorType)
        {
            mediators.Add(mediatorType);
            return this;
        }
    }
}
