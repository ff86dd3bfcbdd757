// Stand-in for the rules engine's BravoNor.Engine.InstanceManager: pools of reusable objects by type.
using System;
using System.Collections.Generic;

namespace BravoNor.Engine
{
    /// <summary>
    /// Pools Poolable objects by type: Get reuses a returned instance when there is one.
    /// </summary>
    public class InstanceManager
    {
        private readonly Dictionary<Type, Stack<Poolable>> Pools = new Dictionary<Type, Stack<Poolable>>();

        public T Get<T>() where T : Poolable, new()
        {
            Stack<Poolable> pool;
            lock (Pools)
            {
                if (Pools.TryGetValue(typeof(T), out pool) && pool.Count > 0)
                {
                    return (T)pool.Pop();
                }
            }
            return new T();
        }

        public void Return(Poolable instance)
        {
            if (instance == null)
            {
                return;
            }
            instance.HandleReturnToPool(this);
            lock (Pools)
            {
                Stack<Poolable> pool;
                if (!Pools.TryGetValue(instance.GetType(), out pool))
                {
                    pool = new Stack<Poolable>();
                    Pools[instance.GetType()] = pool;
                }
                pool.Push(instance);
            }
        }
    }
}
