/*
 * Exposes sound parameters as a dictionary keyed by AudioRTPCList with object values.
 */
using System.Collections.Generic;

namespace BravoNor.Common {
	public interface SoundEventParametersBuilder
	{
		Dictionary<AudioRTPCList, object> Parameters { get; }
	}
}
