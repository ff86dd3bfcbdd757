/*
 * Becomes the view's flow controller on registration, so the view's Start begins the flow. It ties
 * the open and done buttons to stepping through the packs by index and to finishing, and removes
 * those listeners again on removal.
 */
using BravoNor.Common;
using BravoNor.Inventory;
using strange.extensions.mediation.impl;

namespace BravoNor.PackOpening
{
    /// <summary>
    /// Opens the config's packs one at a time. Finishing, whether every pack was opened or not,
    /// marks them all opened, closes the screen and reports the pack opening finished.
    /// </summary>
    public class PackOpeningOverlayViewMediator : Mediator, PackOpeningOverlayViewFlowController
    {
        [Inject]
        public PackOpeningOverlayView View { private get; set; }
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }
        [Inject]
        public MarkAllUnopenedPacksAsOpenedSignal MarkAllUnopenedPacksAsOpenedSignal { private get; set; }
        [Inject]
        public PackOpeningFinishedSignal PackOpeningFinishedSignal { private get; set; }

        /// <summary>
        /// Index of the next pack to open, and so also the count already opened; with 3 packs and 2
        /// opened it is 2, and 1 pack shows as left.
        /// </summary>
        private int NextPack;

        public override void OnRegister()
        {
            View.FlowController = this;
            View.OpenButton.onClick.AddListener(OpenNextPack);
            View.DoneButton.onClick.AddListener(Finish);
        }

        public override void OnRemove()
        {
            View.OpenButton.onClick.RemoveListener(OpenNextPack);
            View.DoneButton.onClick.RemoveListener(Finish);
        }

        public void StartFlow()
        {
            NextPack = 0;
            View.ShowPacksLeft(View.Config.Packs.Count);
        }

        private void OpenNextPack()
        {
            // Clicks after the last pack do nothing; ShowPacksLeft also hides the button once the
            // count reaches zero.
            if (NextPack >= View.Config.Packs.Count)
            {
                return;
            }
            View.Panel.SetPack(View.Config.Packs[NextPack++]);
            View.ShowPacksLeft(View.Config.Packs.Count - NextPack);
        }

        private void Finish()
        {
            MarkAllUnopenedPacksAsOpenedSignal.Dispatch();
            // The screen is popped before the finished signal goes out.
            ScreenLoader.PopScreen();
            PackOpeningFinishedSignal.Dispatch(View.Config);
        }
    }
}
