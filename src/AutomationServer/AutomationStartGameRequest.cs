namespace BravoNor.AutomationServer
{
	/// <summary>
	/// Asks for a PvE game at one node of a progression, played by the AI for the player.
	/// </summary>
	public class AutomationStartGameRequest : AutomationRequest
	{
		public string NodeId;
		public string ProgressionId;
		public bool SkipHeroSelectScreen;

		public AutomationRequestType GetRequestType()
		{
			return AutomationRequestType.StartGame;
		}
	}
}
