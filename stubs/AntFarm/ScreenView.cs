// Stand-in for AntFarm.ScreenView: a social module screen (friends list, add friend, chat, ...) with a close button; it closes the whole screen it belongs to.
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace AntFarm
{
    public class ScreenView : View
    {
        public Button CloseButton;

        public Signal OnCloseButtonClickedSignal = new Signal();

        protected override void Awake()
        {
            base.Awake();
            if (CloseButton != null)
            {
                CloseButton.onClick.AddListener(OnCloseButtonClickedSignal.Dispatch);
            }
        }

        /// <summary>
        /// Destroys the screen's top object under the module, or this object outside the module.
        /// </summary>
        public void CloseImmediately()
        {
            CloseScreenOf(this);
        }

        /// <summary>
        /// What CloseImmediately does, for any of the module's views.
        /// </summary>
        public static void CloseScreenOf(Component view)
        {
            Transform screen = view.transform;
            while (screen.parent != null && screen.parent.GetComponent<AntFarmInterface>() == null)
            {
                screen = screen.parent;
            }
            Destroy(screen.parent != null ? screen.gameObject : view.gameObject);
        }
    }
}
