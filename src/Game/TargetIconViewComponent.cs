/*
 * A target icon whose visibility follows its state: None deactivates the GameObject and any other
 * state activates it.
 */
using UnityEngine;

namespace BravoNor.Game
{
    public class TargetIconViewComponent : MonoBehaviour, TargetIconView
    {
        public TargetState State { get; private set; }

        public bool IsHoveredOver { get; set; }

        public void SetState(TargetState state)
        {
            State = state;
            gameObject.SetActive(state != TargetState.None);
        }

        public GameObject GetGameObject()
        {
            return gameObject;
        }

        /// <summary>
        /// Always returns false, so a point test never hits the icon.
        /// </summary>
        public bool Overlaps(Vector2 point)
        {
            return false;
        }
    }
}
