/*
 * Editor identity data: a random base and a time suffix, joined by the generator.
 */
namespace BravoNor.Identity
{
    public class UnityEditorIdentity
    {
        public string Base;

        public string Suffix;
    }
}
