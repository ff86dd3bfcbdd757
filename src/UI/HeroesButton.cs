/*
 * Extends the UI Button with a tap signal, a localized label and a tint. The label and tint calls
 * do nothing when Label or Image is not assigned.
 */
using BravoNor.Utilities;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.UI
{
    public class HeroesButton : Button
    {
        public Image Image;
        public LocalizedTextSetter Label;

        public readonly Signal TapSignal = new Signal();

        /// <summary>
        /// Dispatches whether or not the button is interactable.
        /// </summary>
        public void Tap()
        {
            TapSignal.Dispatch();
        }

        public void SetLabel(string labelLocalizationKey)
        {
            if (Label != null)
            {
                Label.SetKey(labelLocalizationKey);
            }
        }

        public void SetColor(Color color)
        {
            if (Image != null)
            {
                Image.color = color;
            }
        }
    }
}
