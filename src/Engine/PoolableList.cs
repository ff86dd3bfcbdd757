using System.Collections.Generic;

namespace BravoNor.Engine
{
    /// <summary>
    /// A list that is emptied when it goes back to the pool.
    /// </summary>
    public class PoolableList<T> : List<T>, Poolable
    {
        public void HandleReturnToPool(InstanceManager instanceManager)
        {
            Clear();
        }
    }
}
