/*
 * A scene controller for trying out the star rewards animation. Each public method hides the view,
 * makes two copies of the inspector-set rank data and changes the second copy to describe a
 * result: stars gained, a star lost, a rank up, or a rank and tier up. It then sets template text
 * and plays the sequence from the unchanged copy to the changed one.
 */
using BravoNor.GameOver;
using BravoNor.PVP;
using UnityEngine;

namespace BravoNor.UI
{
public class StarRewardScreenTestController : MonoBehaviour {

	public StarRewardsScreenView StarRewardsScreenView;
	public PvpRankProfileData PvpRankProfileData;

	void Awake () 
	{
		CloneInitialData();
		// Dismissing only hides the view, so another scenario can be started afterwards.
		StarRewardsScreenView.DismissButtonSignal.AddListener(StarRewardsScreenView.Hide);
	}

	/// <summary>
	/// The copy is built field by field, so changes to the result copies leave the inspector data
	/// as it is for the next run.
	/// </summary>
	private PvpRankProfileData CloneInitialData()
	{
		PvpRankProfileData starRewardsData = new PvpRankProfileData
		{
			CurrentRank = PvpRankProfileData.CurrentRank,
			IsMaxTier = PvpRankProfileData.IsMaxTier,
			CurrentStars = PvpRankProfileData.CurrentStars,
			TotalStarsInRank = PvpRankProfileData.TotalStarsInRank,
			TierName = PvpRankProfileData.TierName,
			NextRank = PvpRankProfileData.NextRank,
			StarForRankSprite = PvpRankProfileData.StarForRankSprite,
			StarForNextRankSprite = PvpRankProfileData.StarForNextRankSprite,
			FrameForRankSprite = PvpRankProfileData.FrameForRankSprite,
			FrameForNextRankSprite = PvpRankProfileData.FrameForNextRankSprite,
			IconForRankSprite = PvpRankProfileData.IconForRankSprite,
			IconForNextRankSprite = PvpRankProfileData.IconForNextRankSprite,
			StreakStars = PvpRankProfileData.StreakStars,
			ProgressFormat = PvpRankProfileData.ProgressFormat,
		};
		return starRewardsData;
	}

	public void GainStars()
	{
		StarRewardsScreenView.Hide();
		PvpRankProfileData initialData = CloneInitialData();
		PvpRankProfileData finalData = CloneInitialData();
		// With 3 configured stars the final state has 5, and the streak contributes 1.
		finalData.CurrentStars += 2;
		finalData.StreakStars = 1;
		StarRewardsScreenView.SetTemplateText("Gained {0} stars", "Lost {0} stars", "Reached lead tier");
		// The final data is passed before the initial data, the order this calculator takes.
		StarRewardsScreenView.AnimateRankUpSequence(new StarRewardsCalculator(finalData, initialData));
	}

	public void LoseStar()
	{
		StarRewardsScreenView.Hide();
		PvpRankProfileData initialData = CloneInitialData();
		PvpRankProfileData finalData = CloneInitialData();
		// The count drops by one, and the streak is reset to 0.
		finalData.CurrentStars--;
		finalData.StreakStars = 0;
		StarRewardsScreenView.SetTemplateText("Gained {0} stars", "Lost {0} stars", "Reached lead tier");
		StarRewardsScreenView.AnimateRankUpSequence(new StarRewardsCalculator(finalData, initialData));
	}

	public void StartRankUp()
	{
		StarRewardsScreenView.Hide();
		PvpRankProfileData initialData = CloneInitialData();
		PvpRankProfileData finalData = CloneInitialData();
		// The star count is set to 2 instead of being added to, and the rank goes up by one.
		finalData.CurrentStars = 2;
		finalData.CurrentRank++;
		finalData.StreakStars = 1;
		StarRewardsScreenView.SetTemplateText("Gained {0} stars", "Lost {0} stars", "Reached lead tier");
		StarRewardsScreenView.AnimateRankUpSequence(new StarRewardsCalculator(finalData, initialData));
	}

	public void StartRankAndTierUp()
	{
		StarRewardsScreenView.Hide();
		PvpRankProfileData initialData = CloneInitialData();
		PvpRankProfileData finalData = CloneInitialData();
		finalData.CurrentStars = 1;
		finalData.CurrentRank++;
		finalData.StreakStars = 2;
		// Setting a different tier name is what separates this scenario from a plain rank up.
		finalData.TierName = "Next Tier";
		StarRewardsScreenView.SetTemplateText("Gained {0} stars", "Lost {0} stars", "Reached lead tier");
		StarRewardsScreenView.AnimateRankUpSequence(new StarRewardsCalculator(finalData, initialData));
	}
}
}
