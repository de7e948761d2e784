using UnityEngine;

/// <summary>
/// Plays the sound of the AudioSource beside it.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class EffectAudioBehaviour : MonoBehaviour
{
    public void PlaySFX()
    {
        GetComponent<AudioSource>().Play();
    }

    public void StopSFX()
    {
        GetComponent<AudioSource>().Stop();
    }
}
