/*
 * Draws a debug menu's entry tree from its root node, and can be disabled.
 */
namespace BravoNor.Utilities
{
    public interface DebugRenderer
    {
        void DrawTree(DebugMenuComponent menu, DebugEntryNode root);
        void Disable();
    }
}
