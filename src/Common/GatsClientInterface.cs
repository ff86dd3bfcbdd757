/*
 * Declares a settings client that is initialized with a key provider, updated, and read through
 * typed getters. Each getter takes a string key and a fallback of its own return type, and
 * RefreshSignal is a strange signal that observers can listen on.
 */
using LanroNix.Utilities;
using BravoNor.Game;
using strange.extensions.signal.impl;

namespace BravoNor.Common {
	public interface GatsClientInterface
	{
		Signal RefreshSignal { get; }

		void Initialize(GatsKeyProvider keyProvider);
		bool IsInitialized();

		void Update();

		GATSClient GetGats();

		string GetLocalFilePath();
		double GetSamplingValueFor(string key);

		float GetFloatProperty(string key, float defaultValue);

		int GetIntegerProperty(string key, int defaultValue);

		bool GetBooleanProperty(string key, bool defaultValue);

		string GetStringProperty(string key, string defaultValue);

		string GetEnvironmentStringProperty(string key, string defautValue);

		int GetEnvironmentIntegerProperty(string key, int defautValue);

		bool GetEnvironmentBooleanProperty(string key, bool defautValue);
	}
}
