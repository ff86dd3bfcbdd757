namespace BravoNor.Multiplayer.Networking
{
    /// <summary>
    /// A Cancelable with nothing to cancel.
    /// </summary>
    public class NullCancelable : Cancelable
    {
        public void Cancel()
        {
        }

        public bool IsRetrying
        {
            get { return false; }
        }
    }
}
