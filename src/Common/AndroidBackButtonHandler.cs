using BravoNor.UI;
using UnityEngine;
using UnityEngine.Events;

namespace BravoNor.Common
{
    /// <summary>
    /// Put on a screen or popup to say what the Android back button does there. OnBackButtonPressed
    /// runs first, then the behaviour's own action.
    /// </summary>
    public class AndroidBackButtonHandler : MonoBehaviour
    {
        public BackButtonBehaviour BackButtonBehaviour;

        /// <summary>
        /// The screen to pop back to with PopToScreenName.
        /// </summary>
        public string ScreenName;

        public UnityEvent OnBackButtonPressed = new UnityEvent();
    }
}
