using strange.extensions.signal.impl;

namespace BravoNor.Utilities
{
    /// <summary>
    /// Button entry that raises Clicked when pressed, whether through the legacy GUI's Draw or
    /// through any caller of HandleClicked. Draw returns false, so the entry's children still show.
    /// </summary>
    public class NotifierDebugEntryNode : ActionableEntryNode
    {
        public NotifierDebugEntryNode()
        {
            Clicked = new Signal();
        }

        public Signal Clicked { get; private set; }

        public override bool Draw(bool active)
        {
            if (base.Draw(active))
            {
                HandleClicked();
            }
            return false;
        }
        
        public override void HandleClicked()
        {
            Clicked.Dispatch();
        }
    }
}
