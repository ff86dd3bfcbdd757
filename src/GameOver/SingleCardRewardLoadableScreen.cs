/*
 * Screen that writes its CardId and Title into each instantiated object carrying a
 * SingleRewardGameOverView; objects without that component are skipped.
 */
using BravoNor.Common;
using UnityEngine;

namespace BravoNor.GameOver
{
    public class SingleCardRewardLoadableScreen : PrefabListLoadableScreen
    {
        public int CardId;
        public string Title;

        protected override void PrefabInstantiated(string prefabPath, GameObject instantiatedObject)
        {
            var singleRewardView = instantiatedObject.GetComponent<SingleRewardGameOverView>();
            if(singleRewardView != null)
            {
                singleRewardView.RewardCardId = CardId;
                singleRewardView.Title.text = Title;
            }
        }
    }
}
