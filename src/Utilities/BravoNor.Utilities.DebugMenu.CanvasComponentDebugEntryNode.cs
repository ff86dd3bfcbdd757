using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Utilities
{
    /// <summary>
    /// Base class for entries that supply their own UI objects through GetObjects.
    /// </summary>
    public abstract class CanvasComponentDebugEntryNode : DebugEntryNode
    {
        public abstract IList<GameObject> GetObjects();
    }
}
