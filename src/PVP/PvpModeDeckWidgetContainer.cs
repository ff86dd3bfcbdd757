/*
 * Holds one deck widget under an attach point and shows or hides it on selection. Showing waits
 * OuttroDelay seconds, while hiding is immediate. StopAllCoroutines runs on each change and
 * cancels a pending show, so a quick deselect is not undone by an earlier delayed show.
 */
using System;
using System.Collections;
using BravoNor.UI;
using BravoNor.Engine;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.PVP {
    public class PvpModeDeckWidgetContainer : View {
        public GameObject WidgetAttachPoint;

        [NonSerialized]
        [HideInInspector]
        public DeckWidgetView DeckWidget;

        public float OuttroDelay = 0.2f;

        public void SetIsSelected(bool isSelected) {
            StopAllCoroutines();
            ShowOrHide( isSelected );
        }

        private void ShowOrHide(bool isSelected) {
            if (isSelected) {
                StartCoroutine(ShowWithDelay());
            } else {
                DeckWidget.SetVisible(false);
            }
        }

        private IEnumerator ShowWithDelay() {
            yield return new WaitForSeconds(OuttroDelay);
            DeckWidget.SetVisible(true);
        }

        public void SetDeckWidget(DeckWidgetView view) {
            DeckWidget = view;
        }

        /// <summary>
        /// The new widget starts hidden until the container is selected.
        /// </summary>
        public void SetDeckWidget(DeckWidgetFactory factory, FactionType faction) {
            DeckWidget = factory.CreateDeckWidget(faction, WidgetAttachPoint);
            DeckWidget.SetVisible(false);
        }
    }
}
