/*
 * Exposes a single StartFlow entry point that takes no arguments and returns nothing.
 */
namespace BravoNor.PackOpening
{
    public interface PackOpeningOverlayViewFlowController
    {
        void StartFlow();
    }
}
