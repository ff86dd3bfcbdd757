/*
 * The base view for a hero's quest-chain panel. PanelDataArgs gathers the hero's faction, small
 * icon and localized name and overview from a HeroQuestChainProgress plus the hero, resource and
 * localization services. It also exposes the chain's status and indices through the wrapped
 * progress object. SetPanelData stores the args and pushes the icon and name onto the UI, and
 * OnEnable re-applies stored args whenever the panel is enabled again. The Faction, IsNew,
 * HeroName and ChainProgressStatus members are what HeroQuestPanelSorter reads.
 */
using System;
using JetBrains.Annotations;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.HeroSelect;
using BravoNor.Quests;
using BravoNor.UI;
using BravoNor.Utilities;
using TMPro;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

namespace BravoNor.Quests.HeroQuest
{
	public abstract class HeroQuestPanelView : MonoBehaviour
	{
		public class PanelDataArgs
		{
			public FactionType Faction;

			public Sprite HeroIcon;

			public string HeroName;

			public string HeroOverviewDescription;

			public Sprite StepInfoIcon;

			public QuestReward Rewards;

			/// <summary>
			/// The wrapped chain progress. The read-only properties below forward to it, so they
			/// reflect the object passed to the constructor.
			/// </summary>
			private readonly HeroQuestChainProgress Data;

			public string QuestChainCompleteCountText;


			public string CurrentQuestId
			{
				get
				{
					return Data.CurrentQuestId;
				}
			}

			public QuestChainStatus ChainProgressStatus
			{
				get
				{
					return Data.ChainProgressStatus;
				}
			}

			public int QuestChainTotalNumQuests
			{
				get
				{
					return Data.TotalQuestsInChain;
				}
			}

			public int CurrentQuestIndex
			{
				get
				{
					return Data.CurrentQuestIndex;
				}
			}

			/// <summary>
			/// Looks the hero up by data.HeroId and loads the small icon by the hero's Guid. An
			/// empty or null OverviewLocKey yields an empty description without calling the
			/// translator.
			/// </summary>
			public PanelDataArgs(HeroQuestChainProgress data, HeroDataService heroDataService, ResourceLoader resourceLoader, LocalizationMapper localization)
			{
				Data = data;
				HeroConfig hero = heroDataService.GetHero(data.HeroId);
				Sprite heroIcon = HeroResourceLoader.LoadSmallIconSpriteForHero(resourceLoader, hero.Guid);
				string nameLocKey = BravoNor.Game.HeroTextConstants.GetNameLocKey(data.HeroId);
				HeroIcon = heroIcon;
				HeroName = localization.TranslateString(nameLocKey);
				HeroOverviewDescription = ((string.IsNullOrEmpty(data.OverviewLocKey) ? string.Empty : localization.TranslateString(data.OverviewLocKey)));
				Faction = hero.Faction;
			}
		}

		[SerializeField]
		public Image HeroesIcon;

		[SerializeField]
		public TextMeshProUGUI HeroNameText;

		[NonSerialized]
		protected int CurrentQuestIndex;

		[NonSerialized]
		protected HeroQuestPanelView.PanelDataArgs Data;

		/// <summary>
		/// This reads Data, so it needs SetPanelData to have run first.
		/// </summary>
		public FactionType Faction
		{
			get
			{
				return Data.Faction;
			}
		}

		public virtual bool IsNew
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// The getter returns whatever text the label currently shows. The setter does nothing when
		/// no label is assigned.
		/// </summary>
		public string HeroName
		{
			get
			{
				return HeroNameText.text;
			}
			private set
			{
				if (HeroNameText == null)
				{
					return;
				}
				HeroNameText.text = value;
			}
		}

		public QuestChainStatus ChainProgressStatus
		{
			get
			{
				return Data.ChainProgressStatus;
			}
		}

		public virtual void SetPanelData([NotNull] HeroQuestPanelView.PanelDataArgs args)
		{
			Data = args;
			CurrentQuestIndex = args.CurrentQuestIndex;
			SetHeroInfo();
		}

		/// <summary>
		/// Data is null until SetPanelData has been called at least once, so a panel enabled before
		/// that does nothing here.
		/// </summary>
		protected virtual void OnEnable()
		{
			if (Data == null)
			{
				return;
			}

			SetPanelData(Data);
		}

		protected void SetHeroInfo()
		{
			HeroesIcon.overrideSprite = Data.HeroIcon;
			HeroName = Data.HeroName;
		}
	}
}
