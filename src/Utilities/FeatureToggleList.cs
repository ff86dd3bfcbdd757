using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Utilities
{
    /// <summary>
    /// The feature toggles and their values as shipped with the game.
    /// </summary>
    public class FeatureToggleList : ScriptableObject
    {
        public List<FeatureToggle> Toggles = new List<FeatureToggle>();
    }
}
