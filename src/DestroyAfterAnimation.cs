/*
 * Destroys its GameObject once the current layer-0 animation ends. Each frame until then it reads
 * the clip length, and a zero length is retried on the next frame. Otherwise it schedules
 * destruction once, after the remaining time: a 2-second clip at normalized time 0.25 waits 1.5
 * seconds.
 */
using UnityEngine;
using BravoNor.Utilities;

namespace BravoNor {
	public class DestroyAfterAnimation : MonoBehaviour {
		private bool DestroyTimerStarted;
		
		public ObjectLifecycleManager Destroyer = UnityObjectLifecycleManager.GetInstance();

		void Update() {
			if (DestroyTimerStarted) {
				return;
			}
			
			var animator = GetComponent<Animator>();
			var currentClipLength = animator.GetCurrentAnimatorStateInfo(0).length;

			if (!Mathf.Approximately(currentClipLength, 0)) {
				float delay = currentClipLength - animator.GetCurrentAnimatorStateInfo(0).normalizedTime * currentClipLength;

				TweenFactory.GetInstance().DelayedCall(delay, DestroyThis);
				DestroyTimerStarted = true;
			}
		}

		void DestroyThis() {
			Destroyer.Destroy(gameObject);
		}
	}
}
