/*
 * Displays a PvpRankProfileData on a badge: the rank number as text, the rank's frame sprite and
 * its star sprite.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.PVP
{
    /// <summary>
    /// A rank badge: the rank number in the rank's frame, with its star.
    /// </summary>
    public class PvpProfileView : MonoBehaviour
    {
        public TextMeshProUGUI RankText;
        public Image Frame;
        public Image Star;

        public PvpRankProfileData Data { get; private set; }

        public void SetData(PvpRankProfileData data)
        {
            Data = data;
            // Each of the three parts is optional; an unassigned one is skipped, while Data is
            // still stored.
            if (RankText != null)
            {
                RankText.text = data.CurrentRank.ToString();
            }
            if (Frame != null)
            {
                Frame.sprite = data.FrameForRankSprite;
            }
            if (Star != null)
            {
                Star.sprite = data.StarForRankSprite;
            }
        }
    }
}
