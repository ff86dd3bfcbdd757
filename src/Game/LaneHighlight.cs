using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// A highlighted area of a lane; a point is on it when it lies within Size around it.
    /// </summary>
    public class LaneHighlight : MonoBehaviour
    {
        public Vector2 Size = new Vector2(1.5f, 1f);

        public bool IsShown { get; private set; }

        public void Show()
        {
            IsShown = true;
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            IsShown = false;
            gameObject.SetActive(false);
        }

        public bool Overlaps(Vector2 point)
        {
            Vector3 center = transform.position;
            return IsShown && Mathf.Abs(point.x - center.x) <= Size.x / 2 && Mathf.Abs(point.y - center.y) <= Size.y / 2;
        }
    }
}
