using BravoNor.Engine.Components;
using UnityEngine;

namespace BravoNor.CardInspection
{
    /// <summary>
    /// Shows one card class (colour); subclasses show it as a sprite or as a tint.
    /// </summary>
    public class CardInspectionColorView : MonoBehaviour
    {
        public CardColor CardColor { get; private set; }

        public virtual void SetCardColor(CardColor cardColor)
        {
            CardColor = cardColor;
        }
    }
}
