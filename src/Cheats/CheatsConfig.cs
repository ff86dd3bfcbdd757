/*
 * Two DebugConfig implementations chosen by the cheats setting. CheatsConfig stores every flag as
 * a plain settable property. NoCheatsConfig pins each getter to false or zero and makes each
 * setter throw InvalidOperationException. Code that only reads flags works under both; code that
 * writes a flag must run only when cheats are enabled.
 */
using System;
using BravoNor.Application;
using BravoNor.Common;

namespace BravoNor.Cheats
{
    /// <summary>
    /// Auto-properties start at false and zero, so every cheat is off and AsyncLoadingDelayAmount
    /// is 0 until a menu entry sets it.
    /// </summary>
    public class CheatsConfig : DebugConfig
    {
        public bool PerformanceMetricsVisible { get; set; }
        public bool AlwaysShowReturnToHqButtonOnYouWonSummary { get; set; }
        public float AsyncLoadingDelayAmount { get; set; }
        public bool UseCheatsPurchaseFlow { get; set; }
        public bool DraperClientTestAttribute { get; set; }
        public bool ShowOldSplashScreen { get; set; }
        public bool CopernicusFullThrottle { get; set; }
        public bool SyncUserDevelopmentSwitch { get; set; }
        public bool UseGatsDraperAttributes { get; set; }
        public bool ForceRankedPvpRewardsMoments { get; set; }
        public bool UseFakeRankUpRewards { get; set; }
        public bool UseFakeTierUpRewards { get; set; }
        public int FakeGemRewardAmount { get; set; }
        public bool UseFasterAbilityAnimations { get; set; }
        public int ForcedPvpPollingRetries { get; set; }
        public int ForcedPvpSendingRetries { get; set; }
        public bool UseSpeedyDumbAI { get; set; }
        public bool UseSlowBrilliantAI { get; set; }
    }

    /// <summary>
    /// Bound as the DebugConfig singleton when cheats are disabled; reads always give the neutral
    /// value, so checks such as PerformanceMetricsVisible stay false.
    /// </summary>
    public class NoCheatsConfig : DebugConfig
    {
        /// <summary>
        /// A write throws rather than being dropped, so a caller that sets a flag learns at once
        /// that cheats are off.
        /// </summary>
        public bool PerformanceMetricsVisible {  get { return false; }  set { throw new InvalidOperationException("NoCheatsAllowed"); } }
        public bool AlwaysShowReturnToHqButtonOnYouWonSummary { get { return false; } set { throw new InvalidOperationException("NoCheatsAllowed"); } }
        /// <summary>
        /// Reads as 0f, the same value CheatsConfig holds before any delay is picked.
        /// </summary>
        public float AsyncLoadingDelayAmount { get { return 0f; } set { throw new InvalidOperationException("NoCheatsAllowed"); } }
        public bool UseCheatsPurchaseFlow { get { return false; } set { throw new InvalidOperationException("NoCheatsAllowed"); } }
        public bool DraperClientTestAttribute { get { return false; } set { throw new InvalidOperationException("NoCheatsAllowed"); } }
        public bool ShowOldSplashScreen { get { return false; } set { throw new InvalidOperationException("NoCheatsAllowed"); } }
        public bool CopernicusFullThrottle { get { return false; } set { throw new InvalidOperationException("NoCheatsAllowed"); } }
        public bool SyncUserDevelopmentSwitch { get { return false; } set { throw new InvalidOperationException("NoCheatsAllowed"); } }
        public bool UseGatsDraperAttributes { get { return false; } set { throw new InvalidOperationException("NoCheatsAllowed"); } }
        public bool ForceRankedPvpRewardsMoments { get { return false; } set { throw new InvalidOperationException("NoCheatsAllowed"); } }
        public bool UseFakeRankUpRewards { get { return false; } set { throw new InvalidOperationException("NoCheatsAllowed"); } }
        public bool UseFakeTierUpRewards { get { return false; } set { throw new InvalidOperationException("NoCheatsAllowed"); } }
        public int FakeGemRewardAmount { get { return 0; } set { throw new InvalidOperationException("NoCheatsAllowed"); } }
        public bool UseFasterAbilityAnimations { get { return false; } set { throw new InvalidOperationException("NoCheatsAllowed"); } }
        /// <summary>
        /// These two throw with the property name as the message instead of NoCheatsAllowed, so
        /// code that matches on the message must allow for both.
        /// </summary>
        public int ForcedPvpPollingRetries { get { return 0; } set { throw new InvalidOperationException("ForcedPvpPollingRetries"); } }
        public int ForcedPvpSendingRetries { get { return 0; } set { throw new InvalidOperationException("ForcedPvpSendingRetries"); } }
        public bool UseSpeedyDumbAI { get { return false; } set { throw new InvalidOperationException("NoCheatsAllowed"); } }
        public bool UseSlowBrilliantAI { get { return false; } set { throw new InvalidOperationException("NoCheatsAllowed"); } }
    }
}
