/*
 * Binds one named ThrottleCheatEnabledProvider per throttle cheat, backed by PlayerPrefs so a
 * toggle persists between runs. The key is a fixed prefix plus the cheat's enum name. A stored 1
 * means enabled, any other stored number means disabled, and a missing key falls back to the
 * default given at binding.
 */
using strange.extensions.injector.api;
using UnityEngine;

namespace BravoNor.Cheats
{
	public static class ThrottleCheatBinder
	{
		public static IInjectionBinding BindThrottleCheat(IInjectionBinder binder, ThrottleCheats throttleCheat, bool defaultValue)
		{
			// The binding is named by the cheat value, so an injection point must request that
			// name to get this provider.
			return binder.Bind<ThrottleCheatEnabledProvider>().ToName(throttleCheat)
				.ToValue(new BaseThrottleCheatEnabledProvider(throttleCheat, defaultValue));
		}
	}

	public class BaseThrottleCheatEnabledProvider : ThrottleCheatEnabledProvider
	{
		private const string PLAYER_PREFS_KEY_PREFIX = "pvzheroes_";
		private readonly bool DefaultValue;
		private readonly string PlayerPrefsKey;

		private const int OFF_VALUE = 0;
		private const int ON_VALUE = 1;

		public BaseThrottleCheatEnabledProvider(ThrottleCheats throttleCheat, bool initialValue)
		{
			PlayerPrefsKey = PLAYER_PREFS_KEY_PREFIX + throttleCheat;
			DefaultValue = initialValue;
		}

		public bool ThrottleCheatEnabled
		{
			get
			{
				// Until the setter first runs, the default is returned and nothing is written.
				if (!PlayerPrefs.HasKey(PlayerPrefsKey))
				{
					return DefaultValue;
				}

				return PlayerPrefs.GetInt(PlayerPrefsKey) == ON_VALUE;
			}
			set { PlayerPrefs.SetInt(PlayerPrefsKey, value ? ON_VALUE : OFF_VALUE); }
		}
	}
}
