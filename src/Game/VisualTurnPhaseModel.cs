/*
 * Holds the turn phase and sub-turn as shown on screen, set by the turn state animations, and
 * answers whether a phase belongs to the local player.
 */
using BravoNor.Core.Utilities;
using Assets.Scripts.Game;

namespace BravoNor.Game
{
	public class VisualTurnPhaseModel
	{
		[Inject] public GameModel GameModel { private get; set; }
		
		private Turn TurnPhase;
		private SubTurn SubTurn;
		
		public void ChangeTurnPhase(Turn newPhase)
		{
			this.TurnPhase = newPhase;
		}
		
		public Turn GetCurrentTurnPhase()
		{
            return this.TurnPhase;
		}

		public void StartSubTurn(SubTurn subTurn)
		{
			this.SubTurn = subTurn;
		}

		public SubTurn GetCurrentSubTurn()
		{
			return this.SubTurn;
		}

		public void EndSubTurn()
		{
			this.SubTurn = SubTurn.None;
		}

		public virtual bool IsLocalPlayerPhaseCurrently()
		{
			return IsLocalPlayerPhase (TurnPhase);
		}

		/// <summary>
		/// Zombie main and surprise phases belong to the zombie side, plant main belongs to the
		/// plant side, and every other phase belongs to neither. Example: a local Plants player in
		/// ZombieSurprisePhase gets false.
		/// </summary>
		public bool IsLocalPlayerPhase(Turn turnPhase)
		{
			bool isLocalPlayerPlants = GameModel.IsLocalPlayerPlants ();

			switch (turnPhase) 
			{
			    case Turn.ZombieMainPhase:
			    case Turn.ZombieSurprisePhase:
			        return !isLocalPlayerPlants;
			    case Turn.PlantMainPhase:
			        return isLocalPlayerPlants;
		    	default:
		        	return false;
			}
		}

		/// <summary>
		/// EndSubTurn sets None, so this is false after a sub-turn ends.
		/// </summary>
		public virtual bool IsInSubTurn()
		{
			return this.SubTurn != SubTurn.None;
		}
	}
}
