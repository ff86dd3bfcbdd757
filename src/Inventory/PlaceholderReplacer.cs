/*
 * A single transform from an input string to an output string.
 */
namespace BravoNor.Inventory
{
    public interface PlaceholderReplacer
    {
        string Replace(string input);
    }
}
