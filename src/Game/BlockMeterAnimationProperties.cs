using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// Which text a block meter charge shows: the prefab of the highest threshold the charge
    /// reaches (none below the first), placed at TextLocationOffset from the meter.
    /// </summary>
    public class BlockMeterAnimationProperties : ScriptableObject
    {
        public List<float> ChargeThresholds = new List<float>();
        public List<string> TextPrefabs = new List<string>();
        public Vector3 TextLocationOffset;

        public string GetPrefabFromChargeAmount(float amountCharged)
        {
            string prefab = string.Empty;
            for (int i = 0; i < ChargeThresholds.Count && i < TextPrefabs.Count; i++)
            {
                if (amountCharged >= ChargeThresholds[i])
                {
                    prefab = TextPrefabs[i];
                }
            }
            return prefab;
        }
    }
}
