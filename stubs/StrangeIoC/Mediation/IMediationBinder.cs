// Stand-in for StrangeIoC strange.extensions.mediation.api.IMediationBinder: maps views to mediators and attaches them to registered views.
using System;
using strange.extensions.mediation.impl;

namespace strange.extensions.mediation.api
{
    public interface IMediationBinder
    {
        IMediationBinding Bind<T>();

        IMediationBinding Bind(Type viewType);

        void Unbind<T>();

        void Unbind(Type viewType);

        void Mediate(View view);

        void Unmediate(View view);
    }
}
