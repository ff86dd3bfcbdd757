/*
 * Asks the injected sound manager to load the sound bank named by MENU_SOUND_BANK each time the
 * command executes.
 */
using BravoNor.Application;
using BravoNor.Game;

namespace BravoNor.Audio
{
    public class LoadMenuSoundBankCommand : HeroesCommand
    {
        private const string MENU_SOUND_BANK = "Menu";

        [Inject]
        public SoundManagerInterface SoundManager { private get; set; }

        public override void Execute()
        {
            SoundManager.LoadBank(MENU_SOUND_BANK);
        }
    }
}
