/*
 * Three effect animations that each apply one change to the shared VisualTurnPhaseModel when
 * started, then complete in the same call: setting the turn phase, starting a sub-turn, and ending
 * the sub-turn. CanYield returns true for all three, even before they start.
 */
using BravoNor.Engine.Animations;
using BravoNor.Game;

namespace BravoNor.Game
{
	public class UpdateTurnStateAnimation : EffectAnimation 
	{
		public Turn NewTurnState; 
		private bool IsComplete;

        [Inject] public VisualTurnPhaseModel TurnModel { private get; set; }
		
		public override bool IsCompleted()
		{
			return IsComplete;
		}

		public override bool CanYield()
		{
			return true;
		}

        protected override void OnStarted()
		{
			this.TurnModel.ChangeTurnPhase (this.NewTurnState);
			this.IsComplete = true;
		}
	}

	public class StartSubTurnStateAnimation : EffectAnimation 
	{
		public SubTurn NewTurnState; 
		private bool IsComplete;

		[Inject] public VisualTurnPhaseModel TurnModel { private get; set; }

		public override bool IsCompleted()
		{
			return IsComplete;
		}

		public override bool CanYield()
		{
			return true;
		}

		protected override void OnStarted()
		{
			this.TurnModel.StartSubTurn (this.NewTurnState);
			this.IsComplete = true;
		}
	}

	public class EndSubTurnStateAnimation : EffectAnimation 
	{
		public SubTurn NewTurnState; 
		private bool IsComplete;

		[Inject] public VisualTurnPhaseModel TurnModel { private get; set; }

		public override bool IsCompleted()
		{
			return IsComplete;
		}

		public override bool CanYield()
		{
			return true;
		}

        protected override void OnStarted()
		{
			this.TurnModel.EndSubTurn();
			this.IsComplete = true;
		}
	}
}
