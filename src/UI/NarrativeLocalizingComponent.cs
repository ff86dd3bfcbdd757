/*
 * Supplies localization strings from every TextMeshPro under this object, giving each one a
 * LocalizedTextSetter and, for non-empty text, a key made of the object name and the text's index.
 */
using System;
using BravoNor.Common;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.UI
{
    public class NarrativeLocalizingComponent : MonoBehaviour, LocalizedStringGenerator
    {
        public void GenerateStrings(LocalizedStringWriter writer)
        {
            var texts = GetComponentsInChildren<TMPro.TextMeshPro>();

            for (var textIndex = 0; textIndex < texts.Length; textIndex++)
            {
                var text = texts[textIndex];
                var localisedText = text.GetComponent<LocalizedTextSetter>();

                if (localisedText == null)
                    localisedText = text.gameObject.AddComponent<LocalizedTextSetter>();
                if (String.IsNullOrEmpty(text.text))
                    continue;

                // The index also counts skipped empty texts, so keys can have gaps such as Intro_0
                // and Intro_2.
                string key = gameObject.name + "_" + textIndex;
                localisedText.Key = key;
                writer.AddString(key, text.text);
            }
        }
    }
}
