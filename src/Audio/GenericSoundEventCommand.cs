/*
 * Passes the event name from the injected sound data straight to the sound manager's generic sound
 * event; the name is not checked or changed here.
 */
using BravoNor.Application;
using BravoNor.Game;

namespace BravoNor.Audio
{
    /// <summary>
    /// Plays the sound event a GenericSoundSignal names.
    /// </summary>
    public class GenericSoundEventCommand : HeroesCommand
    {
        [Inject]
        public GenericSoundData SoundData { private get; set; }

        [Inject]
        public SoundManagerInterface SoundManager { private get; set; }

        public override void Execute()
        {
            SoundManager.GenericSoundEvent(SoundData.EventName);
        }
    }
}
