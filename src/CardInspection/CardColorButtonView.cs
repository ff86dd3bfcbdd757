using BravoNor.Engine.Components;
using BravoNor.HeroSelect;
using strange.extensions.mediation.impl;
using UnityEngine.EventSystems;

namespace BravoNor.CardInspection
{
    /// <summary>
    /// A class badge that opens the description of its class (colour) when tapped.
    /// </summary>
    public class CardColorButtonView : View, IPointerClickHandler
    {
        public CardColor Color;

        [Inject] public ShowCardColorDescriptionSignal ShowCardColorDescriptionSignal { private get; set; }

        public void OnPointerClick(PointerEventData eventData)
        {
            ShowCardColorDescriptionSignal.Dispatch(Color);
        }
    }
}
