using UnityEngine;

namespace BravoNor.UI
{
    /// <summary>
    /// Moves the store's tab highlight: the animator's SelectedTab parameter is 0 for packs, 1 for
    /// gems and 2 for featured.
    /// </summary>
    [RequireComponent(typeof(Animator))]
    public class AnimatedToggleView : MonoBehaviour
    {
        private const string SELECTED_TAB_PARAMETER = "SelectedTab";

        public void PacksTabSelected()
        {
            GetComponent<Animator>().SetInteger(SELECTED_TAB_PARAMETER, 0);
        }

        public void GemsTabSelected()
        {
            GetComponent<Animator>().SetInteger(SELECTED_TAB_PARAMETER, 1);
        }

        public void FeaturedTabSelected()
        {
            GetComponent<Animator>().SetInteger(SELECTED_TAB_PARAMETER, 2);
        }
    }
}
