namespace BravoNor.Common
{
    /// <summary>
    /// A load request that only records whether it was cancelled; the loader checks it before
    /// calling back.
    /// </summary>
    public class CancelableResourceLoadRequest : ResourceLoadRequest
    {
        private bool Canceled;

        public void Cancel()
        {
            Canceled = true;
        }

        public bool IsCanceled()
        {
            return Canceled;
        }
    }
}
