/*
 * Tracks whether the picker is expanded and shows or hides the options container to match; the
 * flag updates even with no container assigned.
 */
using UnityEngine;

namespace BravoNor.UI
{
    /// <summary>
    /// A picker that expands to show its options and collapses again.
    /// </summary>
    public class ExpandingPickerView : MonoBehaviour
    {
        public GameObject OptionsContainer;

        /// <summary>
        /// Starts false whatever the container's initial active state.
        /// </summary>
        private bool IsExpanded;

        public bool GetIsExpanded()
        {
            return IsExpanded;
        }

        public void Expand()
        {
            SetExpanded(true);
        }

        public void Collapse()
        {
            SetExpanded(false);
        }

        private void SetExpanded(bool isExpanded)
        {
            IsExpanded = isExpanded;
            if (OptionsContainer != null)
            {
                OptionsContainer.SetActive(isExpanded);
            }
        }
    }
}
