using BravoNor.Common;
using BravoNor.Game;
using UnityEngine;

/// <summary>
/// The game's sound manager. This engine has no sound output, so events, parameters, aux sends
/// and banks are accepted and nothing is played.
/// </summary>
public class SoundManager : SoundManagerInterface
{
    public enum AudioAuxType
    {
    }

    private static readonly SoundManager Instance = new SoundManager();

    public static SoundManager GetInstance()
    {
        return Instance;
    }

    public void GenericSoundEvent(string eventName)
    {
    }

    public void GenericSoundEvent(string eventName, GameObject gameObject)
    {
    }

    public void GameObjectStatUpdate(AudioRTPCList parameter, float value, GameObject gameObject)
    {
    }

    public void SetAudioAux(GameObject gameObject, float value, AudioAuxType auxType)
    {
    }

    public void LoadBank(string bankName)
    {
    }
}
