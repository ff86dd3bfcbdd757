using BravoNor.Social;
using BravoNor.UI;

namespace BravoNor.Common
{
	/// <summary>
	/// How the ScreenLoader shows a screen: a fade behind it, the top HUD over it and the presence
	/// reported while it is up. A screen without its own FadeAlpha fades to DefaultFadeAlpha.
	/// </summary>
	public class ScreenConfig
	{
		/// <summary>
		/// FadeLayersView sets this from its MaxAlpha when it wakes.
		/// </summary>
		public static float DefaultFadeAlpha = 0.5f;

		public const float DarkerFadeAlpha = 0.8f;

		public bool UseFade;
		public float? FadeAlpha;
		public TopHudConfig HudConfig;
		public HeroesPresenceKey Presence;

		public float GetFadeAlpha()
		{
			return FadeAlpha ?? DefaultFadeAlpha;
		}
	}
}
