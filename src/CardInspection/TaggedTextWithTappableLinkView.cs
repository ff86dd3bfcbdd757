using BravoNor.Engine;
using BravoNor.UI;
using BravoNor.Utilities;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;

namespace BravoNor.CardInspection
{
    /// <summary>
    /// Card text whose keyword links open a tooltip naming the keyword; the tooltip closes on the
    /// next tap or when hidden. The tooltip objects are optional.
    /// </summary>
    public class TaggedTextWithTappableLinkView : View
    {
        public TaggedTextView TaggedTextView;
        public GameObject Tooltip;
        public TextMeshProUGUI TooltipLabel;

        [Inject] public LocalizationMapper LocalizationMapper { private get; set; }

        public FactionType Faction { get; private set; }
        public KeywordAbilityInfoProvider KeywordAbilityInfoProvider { get; private set; }
        public string ShownLink { get; private set; }

        private bool Initialized;

        /// <summary>
        /// Listens to the text's links once, however often it is called.
        /// </summary>
        public void Init()
        {
            if (!Initialized)
            {
                Initialized = true;
                TaggedTextView.OnLinkTapped.AddListener(HandleLinkTapped);
                HideToolTip(true);
            }
        }

        public void Configure(FactionType faction, KeywordAbilityInfoProvider keywordAbilityInfoProvider)
        {
            Faction = faction;
            KeywordAbilityInfoProvider = keywordAbilityInfoProvider;
        }

        public bool IsShowingTooltip()
        {
            return ShownLink != null;
        }

        public void HideToolTip(bool immediate)
        {
            ShownLink = null;
            if (Tooltip != null)
            {
                Tooltip.SetActive(false);
            }
        }

        private void HandleLinkTapped(int linkIndex, string link, string linkParameter, Vector2 position)
        {
            ShownLink = link;
            if (TooltipLabel != null)
            {
                TooltipLabel.text = LocalizationMapper.TranslateString(link);
            }
            if (Tooltip != null)
            {
                Tooltip.SetActive(true);
                Tooltip.transform.localPosition = position;
            }
        }
    }
}
