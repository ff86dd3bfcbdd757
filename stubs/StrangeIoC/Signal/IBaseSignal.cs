// Stand-in for StrangeIoC strange.extensions.signal.api.IBaseSignal: the type-erased surface of every signal.
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.api
{
    public interface IBaseSignal
    {
        void AddListener(Action<IBaseSignal, object[]> callback);

        void AddOnce(Action<IBaseSignal, object[]> callback);

        void RemoveListener(Action<IBaseSignal, object[]> callback);

        void RemoveAllListeners();

        List<Type> GetTypes();
    }
}
