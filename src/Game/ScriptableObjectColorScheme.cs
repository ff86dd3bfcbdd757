using System.Collections.Generic;
using BravoNor.Engine.Components;
using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// The colours of a card frame: its numbers as printed, raised or lowered, and the background
    /// of each card class (white for a class without one).
    /// </summary>
    public class ScriptableObjectColorScheme : ScriptableObject
    {
        public Color AttackColor = Color.white;
        public Color AttackColorBuffed = new Color(0.3f, 1f, 0.3f, 1f);
        public Color AttackColorDebuffed = Color.red;
        public Color HealthColor = Color.white;
        public Color HealthColorBuffed = new Color(0.3f, 1f, 0.3f, 1f);
        public Color HealthColorDebuffed = Color.red;
        public Color HealthColorLessThanMax = Color.red;
        public Color SunCostColor = Color.white;
        public Color SunCostColorBuffed = new Color(0.3f, 1f, 0.3f, 1f);
        public Color SunCostColorDebuffed = Color.red;
        public List<CardColor> CardColors = new List<CardColor>();
        public List<Color> VisualColors = new List<Color>();

        public Color GetVisualColorForCardColor(CardColor cardColor)
        {
            int index = CardColors.IndexOf(cardColor);
            return index >= 0 && index < VisualColors.Count ? VisualColors[index] : Color.white;
        }
    }
}
