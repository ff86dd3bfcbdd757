using TMPro;
using UnityEngine;

namespace BravoNor.PVP
{
    /// <summary>
    /// A star with the number of stars held next to it.
    /// </summary>
    public class PvpRankStarView : MonoBehaviour
    {
        public TextMeshProUGUI CountText;

        public void SetCount(int count)
        {
            CountText.text = count.ToString();
        }
    }
}
