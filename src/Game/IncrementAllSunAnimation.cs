/*
 * Groups child animations into one. Starting it starts each child, and it counts as completed, and
 * can yield, only once every child reports completed. With no children, both checks are true
 * immediately.
 */
using System.Collections.Generic;

namespace BravoNor.Game {
	public class IncrementAllSunAnimation : EffectAnimation {
		public List<EffectAnimation> ChildAnimations { get; private set; }

		public IncrementAllSunAnimation() {
			ChildAnimations = new List<EffectAnimation>();
		}

		protected override void OnStarted() {
			foreach (var animation in ChildAnimations) {
				animation.Start();
			}
		}

		public override bool IsCompleted() {
			return AreChildAnimationsComplete();
		}

		public override bool CanYield() {
			return AreChildAnimationsComplete();
		}

		private bool AreChildAnimationsComplete() {
			foreach (var animation in ChildAnimations) {
				if (!animation.IsCompleted()) {
					return false;
				}
			}
			return true;
		}
	}
}
