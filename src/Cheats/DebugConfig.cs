/*
 * Declares debug switches as get/set properties: mostly bools, plus one float and three ints.
 * Every property has a setter, so any holder of the interface can change them at runtime.
 */
namespace BravoNor.Cheats {
	public interface DebugConfig
	{
		bool PerformanceMetricsVisible { get; set; }

		bool AlwaysShowReturnToHqButtonOnYouWonSummary { get; set; }

		float AsyncLoadingDelayAmount { get; set; }

		bool UseCheatsPurchaseFlow { get; set; }

		bool DraperClientTestAttribute { get; set; }

		bool ShowOldSplashScreen { get; set; }

		bool CopernicusFullThrottle { get; set; }

		bool SyncUserDevelopmentSwitch { get; set; }

		bool UseGatsDraperAttributes { get; set; }

		bool ForceRankedPvpRewardsMoments { get; set; }

		bool UseFakeRankUpRewards { get; set; }

		bool UseFakeTierUpRewards { get; set; }

		int FakeGemRewardAmount { get; set; }

		bool UseFasterAbilityAnimations { get; set; }

		int ForcedPvpPollingRetries { get; set; }

		int ForcedPvpSendingRetries { get; set; }

		/// <summary>
		/// UseSpeedyDumbAI and UseSlowBrilliantAI are independent flags, and nothing in this
		/// interface stops both from being true at the same time.
		/// </summary>
		bool UseSpeedyDumbAI { get; set; }

		bool UseSlowBrilliantAI { get; set; }
	}
}
