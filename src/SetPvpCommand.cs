/*
 * Command that logs on the "GAME" channel, then switches the injected MatchType to PvP with
 * SetToPvpMatch.
 */
using BravoNor.Game;
using BravoNor.Application;
using BravoNor.Engine;

namespace BravoNor
{
	public class SetPvpCommand : HeroesCommand
	{
		[Inject]
		public MatchType MatchType { private get; set; }

		[Inject]
		public ChannelLogger Logger { private get; set; }

		public SetPvpCommand() {}

		public override void Execute()
		{
			Logger.LogDebug("GAME", "Setting Match Type to PvP");
			MatchType.SetToPvpMatch();
		}
	}
}
