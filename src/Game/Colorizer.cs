using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// Tints every sprite renderer of a card avatar, e.g. to grey it out.
    /// </summary>
    public class Colorizer : MonoBehaviour
    {
        public Color CurrentColor = Color.white;

        public void SetColor(Color color)
        {
            CurrentColor = color;
            foreach (SpriteRenderer spriteRenderer in GetComponentsInChildren<SpriteRenderer>(true))
            {
                spriteRenderer.color = color;
            }
        }
    }
}
