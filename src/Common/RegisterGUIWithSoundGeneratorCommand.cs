/*
 * Command that hands the injected ScreenRequest to AutoGUISoundEventGenerator so that screen's
 * buttons and scrollers get sound event components; it finishes synchronously.
 */
using UnityEngine;
using strange.extensions.command.impl;
using BravoNor.Common;
using BravoNor.Application;
using BravoNor.Game;

namespace BravoNor.Common
{
    public class RegisterGUIWithSoundGeneratorCommand : HeroesCommand
    {
        [Inject]
        public AutoGUISoundEventGenerator AutoGUISoundEventGenerator { private get; set; }

        [Inject]
        public ScreenRequest ScreenRequest { private get; set; }

        public override void Execute()
        {
            AutoGUISoundEventGenerator.AddHandlersForScreen(ScreenRequest);
        }
    }
}
