/*
 * Fills the hero panel whenever its hero id changes: it looks the hero up, then sets the name,
 * description, class badges and icon. It also turns description taps into a signal that carries
 * the hero's config.
 */
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Engine.Components;
using BravoNor.Game;
using BravoNor.HeroSelect;
using BravoNor.Utilities;
using strange.extensions.mediation.impl;

namespace BravoNor.CardInspection
{
    /// <summary>
    /// Fills the hero panel from the hero's data; its description button opens the hero
    /// description overlay.
    /// </summary>
    public class HeroInspectionPanelViewMediator : Mediator
    {
        [Inject] public HeroInspectionPanelView View { private get; set; }
        [Inject] public HeroDataService HeroDataService { private get; set; }
        [Inject] public LocalizationMapper LocalizationMapper { private get; set; }
        [Inject] public ResourceLoader ResourceLoader { private get; set; }
        [Inject] public ShowHeroDescriptionSignal ShowHeroDescriptionSignal { private get; set; }

        public override void OnRegister()
        {
            View.InspectedHeroChangedSignal.AddListener(ShowHero);
            View.DescriptionTappedSignal.AddListener(ShowDescription);
            // A hero set before this mediator registered fired its signal with no listener, so
            // that hero is shown here.
            if (View.InspectedHeroId != null)
            {
                ShowHero(View.InspectedHeroId);
            }
        }

        public override void OnRemove()
        {
            // Both listeners are removed, so a removed mediator no longer fills the panel.
            View.InspectedHeroChangedSignal.RemoveListener(ShowHero);
            View.DescriptionTappedSignal.RemoveListener(ShowDescription);
        }

        /// <summary>
        /// A hero of one class shows it on both badges.
        /// </summary>
        private void ShowHero(string heroId)
        {
            HeroConfig hero = HeroDataService.GetHero(heroId);
            View.SetText(LocalizationMapper.TranslateString(HeroTextConstants.GetNameLocKey(heroId)), LocalizationMapper.TranslateString(hero.DescriptionLocTag));
            List<CardColor> colors = CardColorUtils.GetColors(hero.Colors);
            // With no colors both badges show Colorless; with one color C both show C; with two
            // colors the left badge takes the first and the right badge the second. Any further
            // colors are ignored.
            View.ColorButtonLeft.Color = colors.Count > 0 ? colors[0] : CardColor.Colorless;
            View.ColorButtonRight.Color = colors.Count > 1 ? colors[1] : View.ColorButtonLeft.Color;
            View.HeroIcon.sprite = HeroResourceLoader.LoadSmallIconSpriteForHero(ResourceLoader, heroId);
        }

        private void ShowDescription()
        {
            // Looks the hero up again from the id currently set on the view.
            ShowHeroDescriptionSignal.Dispatch(HeroDataService.GetHero(View.InspectedHeroId));
        }
    }
}
