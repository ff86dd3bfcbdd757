using UnityEngine;

namespace BravoNor.UI
{
    /// <summary>
    /// The shared look of the deck widgets, loaded from Prefabs/UI/DeckWidgetConfig.
    /// </summary>
    public class DeckWidgetConfig : ScriptableObject
    {
    }
}
