/*
 * Unity view for a single store offer row. SetData copies the heading, description and optional
 * colors from a StoreOffer onto the serialized UI components. It then shows or hides the
 * special-offer and small-adornment containers depending on whether their text is present. The row
 * height constant is shared with the tutorial overlay so it can line up with a given row.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using TMPro;


namespace BravoNor.Store
{
    public class StoreOfferView : View {
        /// <summary>
        /// Row height in UI units; StoreTutorialView multiplies it by an offer index to move its
        /// scrim down to that row.
        /// </summary>
        public const float HEIGHT = 200;

        public BuyButtonClickedForSkuSignal BuyButtonClickedForSkuSignal;

        public Transform ImageParent;
        public Image BackgroundImage;
        public Image HeadingImage;
        public TextMeshProUGUI Heading;
        public TextMeshProUGUI Description;
        public GameObject AngledBanner;
        public TextMeshProUGUI AngledBannerText;
        public GameObject SpecialOfferParent;
        public TextMeshProUGUI SpecialOfferText;
        public GameObject SmallAdornmentParent;
        public TextMeshProUGUI SmallAdornmentText;


        public void SetData(StoreOffer data)
        {
            Heading.text = data.Heading;
            // A null color leaves the image at whatever color it already has, for example the
            // prefab's own.
            HeadingImage.color = data.HeadingColor ?? HeadingImage.color;
            BackgroundImage.color = data.BackgroundColor ?? BackgroundImage.color;

            Description.text = data.Description;

            SetupTextWithParentAdornment(data.SpecialOfferText, SpecialOfferParent, SpecialOfferText);
            SetupTextWithParentAdornment(data.SmallAdornmentText, SmallAdornmentParent, SmallAdornmentText);
        }

        /// <summary>
        /// Null or empty text hides the parent and leaves the old text unchanged; otherwise the
        /// text is set and the parent is shown. A null parent or text component is tolerated.
        /// </summary>
        private void SetupTextWithParentAdornment(string text, GameObject parent, TextMeshProUGUI textComponent)
        {
            if (string.IsNullOrEmpty(text))
            {
                if (null != parent)
                {
                    parent.SetActive(false);
                }
                return;
            }

            if (null != textComponent)
            {
                textComponent.text = text;
            }

            if (null != parent)
            {
                parent.SetActive(true);
            }
        }
    }
}
