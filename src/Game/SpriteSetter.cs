using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// Sets a sprite on whatever draws it (sprite renderer or UI image).
    /// </summary>
    public interface SpriteSetter
    {
        Sprite sprite { set; }
    }
}
