/*
 * A popup that reacts to back presses and closes on request.
 */
namespace BravoNor.Social
{
    public interface ISocialNetworkBlockingPopup
    {
        void OnBackPressed();

        void Close();
    }
}
