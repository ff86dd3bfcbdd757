namespace BravoNor.Multiplayer.Networking
{
    /// <summary>
    /// Handed back by the IHttp implementations: once canceled, the request's answer is dropped.
    /// </summary>
    public class HttpCancelable : Cancelable
    {
        public bool IsCanceled { get; private set; }

        public void Cancel()
        {
            IsCanceled = true;
        }

        public bool IsRetrying
        {
            get { return false; }
        }
    }
}
