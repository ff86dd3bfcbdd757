/*
 * Command that logs on the "GAME" channel, then switches the injected MatchType to PvE with
 * SetToPveMatch.
 */
using System;
using BravoNor.Game;
using BravoNor.Application;
using BravoNor.Engine;

namespace BravoNor
{
	public class SetPveCommand : HeroesCommand
	{
		[Inject]
		public MatchType MatchType { private get; set; }

		[Inject]
		public ChannelLogger Logger { private get; set; }

		public SetPveCommand() {}

		public override void Execute()
		{
			Logger.LogDebug("GAME", "Setting Match Type to PvE");
			MatchType.SetToPveMatch();
		}
	}
}
