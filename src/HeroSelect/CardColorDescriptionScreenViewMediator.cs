/*
 * Fills the card color description overlay. On registration it gathers every hero whose colors
 * include the view's color and builds one icon per hero from the view's template. It then
 * translates and sets the color's description text before refreshing the view. Dismissing pops the
 * overlay by the same name the show command gives it.
 */
using System;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using UnityEngine.UI;
using UnityEngine;
using BravoNor.Common;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Engine.Components;
using BravoNor.Utilities;

namespace BravoNor.HeroSelect
{
	public class CardColorDescriptionScreenViewMediator : Mediator
	{
		[Inject]
		public CardColorDescriptionScreenView View { private get; set; }

		[Inject]
		public LocalizationMapper LocalizationMapper { private get; set; }

		[Inject]
		public ScreenLoader ScreenLoader { private get; set; }

		[Inject]
		public HeroDataService HeroDataService { private get; set; }

		[Inject]
		public ResourceLoader ResourceLoader { private get; set; }

		public override void OnRegister()
		{
			View.DismissSignal.AddListener(OnDismiss);
			SetupHeroColorImages();
			// DescriptionLabels is indexed by the enum's integer value, so it needs one
			// localization tag per color, in enum order.
			string colorDescription = LocalizationMapper.TranslateString(View.DescriptionLabels[(int)View.CardColor]);
			View.SetDescription(colorDescription);
			View.UpdateView();
		}

		public override void OnRemove()
		{
			View.DismissSignal.RemoveListener(OnDismiss);
		}

		private void SetupHeroColorImages()
		{
			List<string> heroIds = HeroDataService.GetAllHeroIds();
			List<string> specifiedColorHeroIds = new List<string>();
			foreach (var heroId in heroIds)
			{
				var heroConfig = HeroDataService.GetHero(heroId);
				var colors = CardColorUtils.GetColors(heroConfig.Colors);
				if (colors.Contains(View.CardColor))
				{
					specifiedColorHeroIds.Add(heroId);
				}
			}

			// The array keeps the order of GetAllHeroIds after filtering: with three heroes where
			// only the first and third match, it has two elements, in that order.
			Image[] heroImages = new Image[specifiedColorHeroIds.Count];
			for (int i = 0; i < specifiedColorHeroIds.Count; i++)
			{
				string heroId = specifiedColorHeroIds[i];
				Image containerImage = UnityEngine.Object.Instantiate(View.IconTemplate);
				containerImage.sprite = HeroResourceLoader.LoadSmallIconSpriteForHero(ResourceLoader, heroId);
				heroImages[i] = containerImage;
			}

			View.SetHeroIcons(heroImages);
		}

		private void OnDismiss()
		{
			ScreenLoader.PopScreenByName("CardColorDescriptionScreen");
		}
	}
}
