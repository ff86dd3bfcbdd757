/*
 * Empty subclass of the AntFarm signal, dispatched with serialized presence metadata by
 * HeroesCustomPresenceMetadataService.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Social
{
	public class SocialPresenceSetCustomMetadataSignal : AntFarm.SocialPresenceSetCustomMetadataSignal 
	{
	}
}
