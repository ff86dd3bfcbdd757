using strange.extensions.signal.impl;

namespace BravoNor.Identity
{
	/// <summary>
	/// Asks for the current user's credentials to be forgotten, so a new user is made on restart.
	/// </summary>
	public class ResetCurrentUserSignal : Signal
	{
	}
}
