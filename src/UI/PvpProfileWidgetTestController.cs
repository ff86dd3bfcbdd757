/*
 * Test harness that steps a PvpProfileView through ranks, pairing each zero-based index with its
 * border and star sprites and showing index + 1 as both rank and star count.
 */
using System;
using System.Collections.Generic;
using BravoNor.PVP;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.UI
{
    public class PvpProfileWidgetTestController : MonoBehaviour
    {
        public PvpProfileView PvpProfileView;
        public List<Sprite> BorderSprites;
        public List<Sprite> StarSprites;

        private int CurrentRank = 0;

        public void Awake()
        {
            CurrentRank = 0;
            SetRank(CurrentRank);
        }

        public void CycleRank()
        {
            CurrentRank++;
            // Wraps at the shorter sprite list: with 3 borders and 5 stars the ranks cycle 0, 1,
            // 2, 0.
            if (CurrentRank >= BorderSprites.Count || CurrentRank >= StarSprites.Count) CurrentRank = 0;

            SetRank(CurrentRank);
        }

        private void SetRank(int rank)
        {
            var data = new PvpRankProfileData()
            {
                CurrentRank = rank + 1,
                CurrentStars = rank + 1,
                FrameForRankSprite = BorderSprites[rank],
                StarForRankSprite = StarSprites[rank],
            };

            PvpProfileView.SetData(data);
        }
    }
}
