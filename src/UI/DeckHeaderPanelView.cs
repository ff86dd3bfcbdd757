using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.UI
{
    /// <summary>
    /// The deck editor's header; in hero-selected mode it shows the deck's hero and its signature
    /// superpower. The images are optional.
    /// </summary>
    public class DeckHeaderPanelView : MonoBehaviour
    {
        public Image SuperpowerImage;

        public string HeroId { get; private set; }
        public bool IsHeroSelectedPanelShown { get; private set; }

        public void ConfigureHeroSelectedPanelFor(string heroId, Sprite superpowerCardSprite)
        {
            HeroId = heroId;
            if (SuperpowerImage != null)
            {
                SuperpowerImage.sprite = superpowerCardSprite;
            }
        }

        public void SnapToHeroSelectedPanel()
        {
            IsHeroSelectedPanelShown = true;
        }
    }
}
