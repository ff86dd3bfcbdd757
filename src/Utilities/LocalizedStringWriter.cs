/*
 * Loads, edits and saves localized strings; Load and Save return bools, and keys can be removed by
 * prefix.
 */
namespace BravoNor.Utilities
{
    public interface LocalizedStringWriter
    {
        bool Load();
        bool Save();
        void AddString(string key, string value);
        void RemoveKeysWithPrefix(string prefix);
    }
}
