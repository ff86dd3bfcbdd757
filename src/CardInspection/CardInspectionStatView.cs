/*
 * Displays one card stat: Hide and ShowAndSetText toggle the holder, and SetIconSprite swaps the
 * icon through a setter created on first use.
 */
using UnityEngine;
using TMPro;
using strange.extensions.mediation.impl;
using BravoNor.Game;

namespace BravoNor.CardInspection
{
    public class CardInspectionStatView : View 
    {
        public GameObject Holder;
        public GameObject Icon;
        public TextMeshPro Text;
        private SpriteSetter IconSetter;

        public void Hide()
        {
            Holder.SetActive(false);
        }

        public void ShowAndSetText(string text)
        {
            Holder.SetActive(true);
            Text.text = text;
        }

        public void SetIconSprite(Sprite sprite)
        {
            // Created once, on the first call, and reused after that.
            IconSetter = IconSetter ?? SpriteSetterFactory.CreateSpriteSetter(Icon);

            IconSetter.sprite = sprite;
        }
    }
}
