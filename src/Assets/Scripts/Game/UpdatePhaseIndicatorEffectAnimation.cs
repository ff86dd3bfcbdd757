/*
 * Sets the new phase on the phase indicator view when started and marks the effect complete in the
 * same call. IsCompleted reads that flag, while CanYield reports the public CanYieldNow field.
 */
using BravoNor.Engine.Animations;
using Assets.Scripts.Game;
using BravoNor.CopernicusEvents;
using BravoNor.Utilities;
using BravoNor.Game;

namespace Assets.Scripts.Game
{
    public class UpdatePhaseIndicatorEffectAnimation : EffectAnimation 
	{
		public PhaseIndicatorView PhaseView;
		public Turn NewPhase;
		public float WaitAnimationTime;

		[Inject] public TweenFactory TweenFactory { private get; set; }

		private bool TweenCompleted;
		public bool CanYieldNow;

		public override bool IsCompleted() 
		{
			return this.TweenCompleted; 
		}

		public override bool CanYield() 
		{
			return this.CanYieldNow;
		}

		protected override void OnStarted() 
		{
			this.PhaseView.SetPhase(this.NewPhase);
			this.TweenCompleted = true;
		}

		private void StartWaitTween() 
		{
			this.CanYieldNow = true;
			LTDescr waitTween = this.TweenFactory.DelayedCall(WaitAnimationTime, () =>
			{
				this.TweenCompleted = true;
			});
			this.RunningTweens.Add(waitTween);
		}
	}
}
