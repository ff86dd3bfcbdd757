/*
 * Declares a view with three parameterless frame animation calls, a focus toggle taking a bool,
 * and access to its Unity GameObject.
 */
using UnityEngine;

namespace BravoNor.CardInspection {
	public interface RewardInspectionView
	{
		void PlayFrameUnrevealedAnimation();

		void PlayFrameRevealAnimation();

		void PlayFrameHideAnimation();

		void SetFocusedPanel(bool inFocus);

		GameObject GetGameObject();
	}
}
