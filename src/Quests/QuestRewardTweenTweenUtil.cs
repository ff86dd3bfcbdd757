/*
 * Animates quest rewards flying from their panel icons to counters on the top HUD. For each reward
 * icon, CollectRewards builds a holder object and a copied icon under the reward panel, plus a
 * flight controller under the parent view. It aims each flight at the gem or silver counter and
 * staggers the start times. Each landing dispatches a gem or silver increase signal, may play a
 * sound and fires the per-reward callback. It then bumps a tracker shared by all the flights, and
 * when that reaches the total it fires the all-collected callback. PostConstruct must set HudView
 * before CollectRewards runs.
 */
namespace BravoNor.Quests;

using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using global::BravoNor.Common;
using global::BravoNor.Game;
using global::BravoNor.UI;
using global::BravoNor.Utilities;
using UnityEngine;
using UnityEngine.UI;

public class QuestRewardTweenTweenUtil : IQuestRewardTweenUtil
{
	/// <summary>
	/// The serialized fields come from the inspector. The NonSerialized ones must be filled at
	/// runtime before the args are passed to CollectRewards.
	/// </summary>
	[Serializable]
	public class RewardCollectionArgs
	{
		[SerializeField]
		public float TweenTime;

		[SerializeField]
		public float FadeTime;

		[SerializeField]
		public LeanTweenType TweenType;

		[SerializeField]
		public float DelayBetweenMultipleRewards;

		[SerializeField]
		public QuestPanelConfig QuestPanelConfig;

		[SerializeField]
		public bool PlaySoundOnRewardCollected;

		[SerializeField]
		public CollectionCardFrameView RewardCardFrameView;

		[NonSerialized]
		public IList<QuestPanelRewardIconView> RewardsIconViewList;

		[NonSerialized]
		public Transform RewardPanelTransform;

		[NonSerialized]
		public Action OnRewardCollectedAction;

		[NonSerialized]
		public Action OnRewardAllCollectedAction;

		[NonSerialized]
		public QuestPanelView.DataArgs DataArgs;

		[NonSerialized]
		public GameObject ParentViewWithCanvas;

		/// <summary>
		/// Lazy cache behind ViewTransform. The private cache fields are filled on the first read
		/// and reused after that.
		/// </summary>
		private Transform ParentTransformInstance;

		private Canvas MainCanvasInstance;

		private RectTransform MainCanvasRectTransformInstance;

		/// <summary>
		/// ParentViewWithCanvas must be set before the first read. After that the cached transform
		/// is returned even if ParentViewWithCanvas changes.
		/// </summary>
		public Transform ViewTransform
		{
			get
			{
				RewardCollectionArgs rewardCollectionArgs = this;
				Transform result = ParentTransformInstance ?? ParentViewWithCanvas.transform;
				rewardCollectionArgs.ParentTransformInstance = result;
				return result;
			}
		}

		public Canvas MainCanvas
		{
			get
			{
				RewardCollectionArgs rewardCollectionArgs = this;
				// If nothing was assigned through the setter, the first Canvas found in
				// ParentViewWithCanvas's children is used and cached.
				Canvas result = MainCanvasInstance ?? ParentViewWithCanvas.GetComponentInChildren<Canvas>();
				rewardCollectionArgs.MainCanvasInstance = result;
				return result;
			}
			set
			{
				MainCanvasInstance = value;
			}
		}

		/// <summary>
		/// Built from MainCanvas on the first read and cached. Setting MainCanvas after that first
		/// read does not change the cached value.
		/// </summary>
		public RectTransform MainCanvasRectTransform
		{
			get
			{
				RewardCollectionArgs rewardCollectionArgs = this;
				RectTransform result = MainCanvasRectTransformInstance ?? (MainCanvas.transform as RectTransform);
				rewardCollectionArgs.MainCanvasRectTransformInstance = result;
				return result;
			}
		}
	}

	/// <summary>
	/// One instance is shared by every flight callback of a single CollectRewards call. This lets
	/// completion be detected across rewards that land at different times.
	/// </summary>
	private class RewardsTracker
	{
		public int RewardCount;

		public int CompletedRewards;

		public RewardCollectionArgs Args;
	}

	[Inject]
	public TopHudProvider TopHudProvider { private get; set; }

	[Inject]
	public AnimateGemIncreaseSignal AnimateGemIncreaseSignal { private get; set; }

	[Inject]
	public AnimateSilverIncreaseSignal AnimateSilverIncreaseSignal { private get; set; }

	[Inject]
	public GenericSoundSignal GenericSoundSignal { private get; set; }

	public HudView HudView { private get; set; }

	/// <summary>
	/// Caches the top HUD once, after injection. GetTargetTransformFromRewardType reads its counter
	/// views for every flight.
	/// </summary>
	[PostConstruct]
	public void PostConstruct()
	{
		HudView = TopHudProvider.GetTopHud();
	}

	public void CollectRewards([NotNull] RewardCollectionArgs args)
	{
		int count = args.RewardsIconViewList.Count;
		// With an empty icon list no flight is created, so the all-collected callback has to be
		// fired here or it would never run.
		if (count == 0)
		{
			args.OnRewardAllCollectedAction();
			return;
		}
		RewardsTracker rewardTracker = new RewardsTracker
		{
			Args = args,
			CompletedRewards = 0,
			RewardCount = count
		};
		// The list is padded with None up to count, so indexing it by i below stays in range. Icon
		// i gets the i-th present reward type, in the order Gems, Silver, Sparks, Pack, Card.
		List<QuestRewardType> rewardTypes = QuestRewardUtils.GetRewardTypes(args.DataArgs.Reward, count);
		for (int i = 0; i < count; i++)
		{
			FlyingUiObjectController flyingUiObjectController = CreateNewDeckEditorFlyingCardController(args);
			QuestPanelRewardIconView questPanelRewardIconView = args.RewardsIconViewList[i];
			GameObject rewardHolderIcon;
			GameObject rewardHolderObject = CreateFlyingRewardHolder(args.RewardPanelTransform, questPanelRewardIconView, out rewardHolderIcon);
			QuestRewardType rewardType = rewardTypes[i];
			RectTransform targetTransformFromRewardType = GetTargetTransformFromRewardType(rewardType, rewardHolderObject);
			SetupFlyingController(flyingUiObjectController, args, rewardHolderObject, rewardHolderIcon, targetTransformFromRewardType);
			// Staggers the launches. With a 0.2 s delay, the third icon (i = 2) starts after 0.4
			// s.
			flyingUiObjectController.SetDelay(i * args.DelayBetweenMultipleRewards);
			// rewardType is declared inside the loop, so each callback captures its own reward
			// type rather than the last one.
			flyingUiObjectController.StartFlight(delegate
			{
				OnRewardCollected(rewardTracker, rewardType);
			});
		}
	}

	/// <summary>
	/// Needs the flag, a config and a type other than None. None is filtered out here because
	/// GetRewardSoundData throws for it.
	/// </summary>
	private void PlaySoundOnRewarded(RewardCollectionArgs args, QuestRewardType rewardType)
	{
		// Sound needs the flag, a config and a type other than None; otherwise the reward lands silently.
		if (args.PlaySoundOnRewardCollected && args.QuestPanelConfig != null && rewardType != QuestRewardType.None)
		{
			GenericSoundData rewardSoundData = GetRewardSoundData(args.QuestPanelConfig, rewardType);
			GenericSoundSignal.Dispatch(rewardSoundData);
		}
	}

	/// <summary>
	/// Picks the audio event string from the config that matches the reward type. Any type without
	/// a case, None included, throws.
	/// </summary>
	private GenericSoundData GetRewardSoundData([NotNull] QuestPanelConfig config, QuestRewardType rewardType)
	{
		string instance;
		switch (rewardType)
		{
		default:
			throw new ArgumentOutOfRangeException("rewardType", rewardType, null);
		case QuestRewardType.Gems:
			instance = config.AudioEventRewardGems;
			break;
		case QuestRewardType.Silver:
			instance = config.AudioEventRewardSilver;
			break;
		case QuestRewardType.Sparks:
			instance = config.AudioEventRewardSparks;
			break;
		case QuestRewardType.Pack:
			instance = config.AudioEventRewardPacks;
			break;
		case QuestRewardType.Card:
			instance = config.AudioEventRewardCard;
			break;
		}
		return GenericSoundData.GetInstance(instance);
	}

	/// <summary>
	/// None flies to its own holder, so it lands where it started. Sparks, Pack and Card share the
	/// gem counter as their destination. Silver goes to the silver counter.
	/// </summary>
	private RectTransform GetTargetTransformFromRewardType(QuestRewardType rewardType, GameObject rewardHolder)
	{
		switch (rewardType)
		{
		case QuestRewardType.None:
			return rewardHolder.transform as RectTransform;
		default:
			throw new ArgumentOutOfRangeException("rewardType", rewardType, null);
		case QuestRewardType.Gems:
		case QuestRewardType.Sparks:
		case QuestRewardType.Pack:
		case QuestRewardType.Card:
			return HudView.GemCounterView.transform as RectTransform;
		case QuestRewardType.Silver:
			return HudView.SilverCounterView.transform as RectTransform;
		}
	}

	/// <summary>
	/// Despite the name, this increments the count. The all-collected callback fires only on the
	/// call where the completed count reaches RewardCount exactly.
	/// </summary>
	private void DecrementCollectionCountAndCheckForCompletion(RewardsTracker rewardsTracker)
	{
		rewardsTracker.CompletedRewards++;
		if (rewardsTracker.RewardCount == rewardsTracker.CompletedRewards)
		{
			rewardsTracker.Args.OnRewardAllCollectedAction();
		}
	}

	/// <summary>
	/// The order of steps is: the counter animation, then the sound, then the optional per-reward
	/// callback, then the completion check. As a result, the all-collected callback always runs
	/// after the last reward's own callback.
	/// </summary>
	private void OnRewardCollected(RewardsTracker rewardTracker, QuestRewardType rewardType)
	{
		switch (rewardType)
		{
		case QuestRewardType.Gems:
			AnimateGemIncreaseSignal.Dispatch(rewardTracker.Args.DataArgs.Reward.gems);
			break;
		case QuestRewardType.Silver:
			AnimateSilverIncreaseSignal.Dispatch(rewardTracker.Args.DataArgs.Reward.silver);
			break;
		default:
			throw new ArgumentOutOfRangeException("rewardType", rewardType, null);
		case QuestRewardType.None:
		case QuestRewardType.Sparks:
		case QuestRewardType.Pack:
		case QuestRewardType.Card:
			break;
		}
		PlaySoundOnRewarded(rewardTracker.Args, rewardType);
		Action onRewardCollectedAction = rewardTracker.Args.OnRewardCollectedAction;
		if (onRewardCollectedAction != null)
		{
			rewardTracker.Args.OnRewardCollectedAction();
		}
		DecrementCollectionCountAndCheckForCompletion(rewardTracker);
	}

	/// <summary>
	/// Creates a fresh GameObject for each reward under ViewTransform. The flight is drawn on
	/// MainCanvas as its overlay.
	/// </summary>
	private FlyingUiObjectController CreateNewDeckEditorFlyingCardController(RewardCollectionArgs args)
	{
		GameObject obj = new GameObject("FlightController");
		obj.transform.SetParent(args.ViewTransform, false);
		FlyingUiObjectController flyingUiObjectController = obj.AddComponent<FlyingUiObjectController>();
		flyingUiObjectController.SetOverlayCanvas(args.MainCanvas);
		return flyingUiObjectController;
	}

	/// <summary>
	/// Converts the target's bounds into MainCanvas rect space and flies to their centre. The
	/// copied icon is the object that moves, and the holder is given as its source rect.
	/// </summary>
	private void SetupFlyingController([NotNull] FlyingUiObjectController flyingController, [NotNull] RewardCollectionArgs args, [NotNull] GameObject rewardHolder, [NotNull] GameObject rewardHolderIcon, [NotNull] RectTransform targetTransform)
	{
		Bounds bounds = UIUtilities.CalculateRelativeRectTransformBoundsIgnoreChildren(args.MainCanvasRectTransform, targetTransform);
		Vector2 vector = new Vector2(bounds.center.x, bounds.center.y);
		flyingController.TrackSpecificTarget(vector).SetFlightStyle(args.TweenTime, args.TweenType).SetFadeOut(args.FadeTime);
		flyingController.SetSourceGameObject(rewardHolderIcon.gameObject, rewardHolder.transform as RectTransform);
	}

	/// <summary>
	/// The holder is parented to the reward panel and sized like the icon view. The icon copy is
	/// made separately and returned through the out parameter for the flight controller.
	/// </summary>
	private GameObject CreateFlyingRewardHolder(Transform transform, QuestPanelRewardIconView iconView, out GameObject rewardHolderIcon)
	{
		GameObject gameObject = new GameObject("FlyingRewardHolder", typeof(RectTransform));
		SetupFlyingRewardHolderTransform(gameObject.transform, iconView.transform, transform);
		rewardHolderIcon = SetupFlyingRewardHolderIcon(iconView);
		return gameObject;
	}

	/// <summary>
	/// Copies the reward icon's rect layout, its displayed overrideSprite and its material, so the
	/// flying copy looks the same as the panel icon.
	/// </summary>
	private static GameObject SetupFlyingRewardHolderIcon(QuestPanelRewardIconView iconView)
	{
		GameObject gameObject = new GameObject("FlyingRewardIcon", typeof(RectTransform), typeof(Image), typeof(ImageAlphaSplitTextureSetter));
		RectTransform rect = gameObject.transform as RectTransform;
		UIUtilities.CopyRectTransform(iconView.RewardIcon.transform as RectTransform, rect);
		Image component = gameObject.GetComponent<Image>();
		component.sprite = iconView.RewardIcon.overrideSprite;
		component.material = iconView.RewardIcon.material;
		return gameObject;
	}

	/// <summary>
	/// Centre anchors plus the icon view's sizeDelta make the holder match the icon's size.
	/// SetParent with false keeps these local values rather than the world position.
	/// </summary>
	private void SetupFlyingRewardHolderTransform(Transform flyingRewardTransform, Transform sizeTransform, Transform parentTransform)
	{
		RectTransform rectTransform = flyingRewardTransform as RectTransform;
		rectTransform.anchorMin = Vector2.one / 2f;
		rectTransform.anchorMax = Vector2.one / 2f;
		rectTransform.sizeDelta = (sizeTransform as RectTransform).sizeDelta;
		rectTransform.transform.SetParent(parentTransform, false);
	}
}
