/*
 * Command that applies frame pacing from saved preferences: it reads the BatterySaverMode flag,
 * which is false when unset, and writes Unity's vSyncCount and targetFrameRate from the class
 * constants.
 */
using BravoNor.Utilities;
using strange.extensions.command.impl;
using UnityEngine;

namespace BravoNor.Application
{
    public class ApplyQualitySettingsFromPreferences : Command
    {
        private const int VSYNC_BATTERY_SAVER_OFF = 0;
        private const int VSYNC_BATTERY_SAVER_ON = 0;
        private const int FPS_BATTERY_SAVER_OFF = 30;
        private const int FPS_BATTERY_SAVER_ON = 30;

        [Inject]
        public PlayerPrefsProvider PlayerPrefsProvider { private get; set; }


        public override void Execute()
        {
            int vsync = GetPreferredVsyncValue();
            int fps = GetPreferredFpsValue();

            // With vSyncCount at 0, Unity paces frames by targetFrameRate instead of the display
            // refresh, so the rate set on the next line is the one that governs frame timing.
            QualitySettings.vSyncCount = vsync;
            UnityEngine.Application.targetFrameRate = fps;
        }

        private int GetPreferredVsyncValue()
        {
            return PlayerPrefsProvider.GetBool("BatterySaverMode", false) ? VSYNC_BATTERY_SAVER_OFF : VSYNC_BATTERY_SAVER_ON;
        }

        private int GetPreferredFpsValue()
        {
            return PlayerPrefsProvider.GetBool("BatterySaverMode", false) ? FPS_BATTERY_SAVER_OFF : FPS_BATTERY_SAVER_ON;
        }
    }
}
