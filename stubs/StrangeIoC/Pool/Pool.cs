// Stand-in for StrangeIoC strange.extensions.pool.impl.Pool<T>: keeps returned instances for reuse, making new ones through a provider.
using System.Collections.Generic;
using strange.framework.api;

namespace strange.extensions.pool.impl
{
    public class Pool<T>
    {
        private readonly Stack<T> available = new Stack<T>();

        public IInstanceProvider instanceProvider { get; set; }

        public T GetInstance()
        {
            return available.Count > 0 ? available.Pop() : instanceProvider.GetInstance<T>();
        }

        public void ReturnInstance(T value)
        {
            available.Push(value);
        }
    }
}
