using BravoNor.Common;
using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// The game's access to the sound engine: events, game parameters (RTPCs), aux sends and banks.
    /// </summary>
    public interface SoundManagerInterface
    {
        void GenericSoundEvent(string eventName);
        void GenericSoundEvent(string eventName, GameObject gameObject);
        void GameObjectStatUpdate(AudioRTPCList parameter, float value, GameObject gameObject);
        void SetAudioAux(GameObject gameObject, float value, SoundManager.AudioAuxType auxType);
        void LoadBank(string bankName);
    }
}
