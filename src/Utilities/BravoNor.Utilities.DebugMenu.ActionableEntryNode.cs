namespace BravoNor.Utilities
{
    /// <summary>
    /// Base class for menu entries that act when clicked, through HandleClicked.
    /// </summary>
    public abstract class ActionableEntryNode : DebugEntryNode
    {
        public abstract void HandleClicked();
    }
}
