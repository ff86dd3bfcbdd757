/*
 * Two signals for automated games: one bare, and one carrying the start request.
 */
using BravoNor.AutomationServer;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Cheats
{
	public class StartAutomatedGameSignal : Signal
	{
		
	}

	public class PlayAutomatedGameSignal : Signal<AutomationStartGameRequest>
	{
		
	}
}
