// Stand-in for StrangeIoC strange.framework.api.IInstanceProvider: something that hands out instances by type.
using System;

namespace strange.framework.api
{
    public interface IInstanceProvider
    {
        T GetInstance<T>();

        object GetInstance(Type key);
    }
}
