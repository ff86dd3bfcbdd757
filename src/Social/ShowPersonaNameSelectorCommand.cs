/*
 * Opens the social service's persona name selector and gives it the injected signal's Dispatch as
 * its callback. The signal fires whenever the selector calls back.
 */
using strange.extensions.command.impl;
using strange.extensions.signal.impl;

namespace BravoNor.Social
{
    public class ShowPersonaNameSelectorCommand : Command
    {
        [Inject]
        public Signal OnNameSelectedSignal { private get; set; }

        [Inject]
        public SocialService SocialService { private get; set; }

        public override void Execute()
        {
            Signal onNameSelected = OnNameSelectedSignal;
            SocialService.ShowPersonaNameSelector(onNameSelected.Dispatch);
        }
    }
}
