/*
 * Holds one reward slot's icon, text and animator. PlayReadyToCollectAnimation fires the
 * configured Animator trigger and does nothing when the animator or the trigger name is missing.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Quests
{
    public class QuestPanelRewardIconView : MonoBehaviour
    {
        public Animator Animator;
        public Image RewardIcon;
        public TextMeshProUGUI RewardText;
        public string ReadyToCollectAnimation;

        public void PlayReadyToCollectAnimation()
        {
            if (Animator != null && string.IsNullOrEmpty(ReadyToCollectAnimation) == false)
            {
                Animator.SetTrigger(ReadyToCollectAnimation);
            }
        }
    }
}
