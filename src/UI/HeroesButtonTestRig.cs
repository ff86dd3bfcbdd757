/*
 * Flips the assigned HeroesButton between interactable and disabled on each call.
 */
using UnityEngine;

namespace BravoNor.UI
{
    public class HeroesButtonTestRig : MonoBehaviour
    {
        public HeroesButton TestButton;

        public void ToggleButtonDisabled()
        {
            TestButton.interactable = !TestButton.interactable;
        }
    }
}
