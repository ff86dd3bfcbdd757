/*
 * Produces the editor identity string from a persisted base and suffix, creating and storing a new
 * pair when none exists. GetExistingOrGenerateNewIdentifier reuses the stored pair, while
 * GenerateNewIdentifier always replaces it.
 */
using BravoNor.Utilities;

namespace BravoNor.Identity
{
    public class UnityEditorIdentityGenerator
    {
        [Inject] public UnityEditorIdentityPersister UnityEditorIdentityPersister { get; set; }

        [Inject] public DateTimeFactory DateTimeFactory { get; set; }

        public string GetExistingOrGenerateNewIdentifier()
        {
            var identity = UnityEditorIdentityPersister.LoadOrCreate();
            // Only an empty Base triggers a new pair; a stored suffix on its own is discarded with
            // it.
            if (string.IsNullOrEmpty(identity.Base))
            {
                identity = GenerateNewIdentity();
            }

            return FormatIdentity(identity);
        }

        UnityEditorIdentity GenerateNewIdentity()
        {
            var identity = new UnityEditorIdentity { Base = GenerateNewBase(), Suffix = GenerateNewSuffix() };
            UnityEditorIdentityPersister.Write(identity);

            return identity;
        }

        string GenerateNewBase()
        {
            // The "N" format gives 32 hex digits with no hyphens.
            return System.Guid.NewGuid().ToString("N");
        }

        string GenerateNewSuffix()
        {
            // The suffix comes from the injected clock's current UTC time.
            return DateTimeFactory.UtcNow().ToString("yyyyMMdd-hhmmss");
        }

        string FormatIdentity(UnityEditorIdentity identity)
        {
            // Base "3f2a..." and suffix "20240101-013000" give "3f2a...-20240101-013000".
            return "{0}-{1}".Fmt(identity.Base, identity.Suffix);
        }

        /// <summary>
        /// Always makes and writes a new pair, replacing any stored identity.
        /// </summary>
        public string GenerateNewIdentifier()
        {
            return FormatIdentity(GenerateNewIdentity());
        }
    }
}
