using strange.extensions.signal.impl;
using UnityEngine.UI;

namespace BravoNor
{
    public static class ViewUtils
    {
        /// <summary>
        /// Each click of the button dispatches the signal.
        /// </summary>
        public static void BindSignalToButton(this Button button, Signal signal)
        {
            button.onClick.AddListener(signal.Dispatch);
        }
    }
}
