/*
 * Keeps the latest persona conflict resolver it is given, reports whether that resolver still
 * holds a real conflict, and resolves the conflict with one of its ids. Resolving clears the
 * stored resolver. It dispatches IdentityChangedSignal only when the chosen id differs from the
 * identity held before.
 */
using System.Text;
using strange.extensions.injector.api;
using BravoNor.Engine;

namespace BravoNor.Identity
{
	public class NimbleIdentityConflictManager : IdentityConflictManager, IdentityConflictResolver
	{
		[Inject]
		public ChannelLogger ChannelLogger {private get;set;}

		[Inject]
		public IdentityProvider IdentityProvider { private get; set; }

		[Inject]
		public IdentityChangedSignal IdentityChangedSignal { private get; set; }

		private PersonaConflictResolver CurrentConflictResolver = null;

		public string[] GetConflictingIds()
		{
			return HasConflict() ? CurrentConflictResolver.GetConflictedPersonaIds() : new string[0];
		}

		public void HandleConflict(PersonaConflictResolver resolver)
		{
			CurrentConflictResolver = resolver;

			string[] conflictedPersonaIds = resolver.GetConflictedPersonaIds();

			StringBuilder logBuilder = new StringBuilder("Persona conflict needs resolving for the following personaIds:");
			// A null id list is logged as an empty one.
			foreach (string personaId in conflictedPersonaIds ?? new string[0])
			{
				logBuilder.Append("\n ").Append(personaId);
			}

			ChannelLogger.LogDebug("ID", logBuilder.ToString());
		}

		public bool HasConflict()
		{
			// A conflict needs at least two ids, so a resolver listing one id, or one marked
			// invalid, counts as no conflict.
			return CurrentConflictResolver != null &&
				!CurrentConflictResolver.IsInvalid &&
				CurrentConflictResolver.GetConflictedPersonaIds() != null &&
				CurrentConflictResolver.GetConflictedPersonaIds().Length > 1;
		}

		public void ResolveConflict(string identityToUse)
		{
			if(string.IsNullOrEmpty(identityToUse))
			{
				throw new System.Exception("ResolveConflict called with null or empty identifier");
			}

			if (!HasConflict())
			{
				throw new System.Exception("No conflict to resolve");
			}

			string currentId = string.Empty;

			foreach (string conflictingId in GetConflictingIds())
			{
				if (identityToUse == conflictingId)
				{
					// The current identity is read before resolving so that a change can be
					// detected; when there is none, the empty string makes any chosen id count as
					// a change.
					currentId = IdentityProvider.HasIdentity() ? IdentityProvider.GetIdentity() : string.Empty;
					CurrentConflictResolver.ResolveConflict(identityToUse);
					CurrentConflictResolver = null;

					if (currentId != identityToUse)
					{
						IdentityChangedSignal.Dispatch();
					}

					return;
				}
			}

			// Reached when the id is not among the conflicting ids; the resolver stays in place.
			throw new System.Exception(string.Format("Id: {0} is not in the list of conflicting IDs to resolve", identityToUse));
		}
	}
}
