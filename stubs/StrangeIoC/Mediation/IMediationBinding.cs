// Stand-in for StrangeIoC strange.extensions.mediation.api.IMediationBinding: the mediator types bound to one view type.
using System;

namespace strange.extensions.mediation.api
{
    public interface IMediationBinding
    {
        IMediationBinding To<T>();

        IMediationBinding To(Type mediatorType);
    }
}
