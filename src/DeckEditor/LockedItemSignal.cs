using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.DeckEditor
{
    /// <summary>
    /// A locked item was tapped; carries the tapped item's transform.
    /// </summary>
    public class LockedItemSignal : Signal<Transform> { }
}
