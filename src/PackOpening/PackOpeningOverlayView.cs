using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine.UI;

namespace BravoNor.PackOpening
{
    /// <summary>
    /// The pack opening screen: how many packs are left, a button to open the next one, a button
    /// to finish, and the panel showing the opened pack. The flow starts on Start, once the
    /// screen has handed over its config.
    /// </summary>
    public class PackOpeningOverlayView : View
    {
        public Button OpenButton;
        public Button DoneButton;
        public TextMeshProUGUI PacksLeftText;
        public PackOpeningPanelView Panel;

        public PackOpeningScreenConfig Config;
        public PackOpeningOverlayViewFlowController FlowController;

        protected override void Start()
        {
            base.Start();
            if (FlowController != null)
            {
                FlowController.StartFlow();
            }
        }

        public void ShowPacksLeft(int count)
        {
            PacksLeftText.text = count.ToString();
            OpenButton.gameObject.SetActive(count > 0);
        }
    }
}
