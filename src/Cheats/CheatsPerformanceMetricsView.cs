/*
 * Holds the text fields and reset button of the performance metrics overlay and forwards Unity's
 * OnGUI and Update callbacks as signals. The mediator does the work, while the view only exposes
 * fields and a text setter that tolerates null.
 */
using strange.extensions.signal.impl;
using System;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using TMPro;

namespace BravoNor.Cheats
{
    public class CheatsPerformanceMetricsView : View
    {
        public Button ResetCountersButton;
        public TextMeshProUGUI CurrentFpsText;
        public TextMeshProUGUI AverageFpsText;
        public TextMeshProUGUI LowFpsText;
        public TextMeshProUGUI HighFpsText;
        public TextMeshProUGUI FpsUnderThresholdCountText;
        public TextMeshProUGUI ProfilerTotalAllocatedMemoryText;
        public TextMeshProUGUI TotalResidentSizeText;
        public TextMeshProUGUI GcTotalAllocatedMemoryText;
        public TextMeshProUGUI TotalCpuUsageText;
        public TextMeshProUGUI GcCollectionCountText;
        public TextMeshProUGUI FrameCountText;
        public TextMeshProUGUI AudioCopyFromAssetBundlesText;
        public TextMeshProUGUI UsedHeapSize;
        public TextMeshProUGUI HeapSize;
        public TextMeshProUGUI NumLoadedBundles;

        /// <summary>
        /// Not serialized by Unity, so it keeps its default until code sets it after instantiation.
        /// </summary>
        [NonSerialized]
        public PerformanceRunType RunType;

        public Signal OnGUISignal = new Signal();
        public Signal UpdateSignal = new Signal();

        public Signal OnResetCountersButtonClickedSignal = new Signal();

        protected override void Awake()
        {
            base.Awake();

            ResetCountersButton.BindSignalToButton(OnResetCountersButtonClickedSignal);
        }

        private void OnGUI()
        {
            // OnGUI can run several times per frame, once per GUI event, so listeners may fire
            // more often than Update listeners.
            OnGUISignal.Dispatch();
        }

        private void Update()
        {
            UpdateSignal.Dispatch();
        }

        public void UpdateText(TextMeshProUGUI textField, string text)
        {
            // Null fields and null or empty text are skipped, so an empty reading leaves the
            // previous value on screen.
            if (textField != null && !String.IsNullOrEmpty(text))
            {
                textField.text = text;
            }
        }
    }
}
