using UnityEngine;

/// <summary>
/// Audio class for playing random sounds, or specific variation of the sound
/// </summary>
public class SoundMultiChoice : SoundBase
{
    [SerializeField]
    AudioClip[] variationClips;

    /// <summary>
    /// Plays specific variation
    /// </summary>
    protected void Play(int AudioSourceNo, int VariationId)
    {
        SetAudioClip(variationClips[VariationId], AudioSourceNo);
        Play(AudioSourceNo);
    }
    /// <summary>
    /// Plays a random sound from a select range
    /// </summary>
    protected void PlayRandomClip(int AudioSourceNo)
    {
        // This picks any clip, from index 0 to Length minus 1.
        SetAudioClip(variationClips[Random.Range(0, variationClips.Length)], AudioSourceNo);
        Play(AudioSourceNo);
    }

    /// <summary>
    /// Plays a random sound from a select range, between from integer and to integer
    /// </summary>
    protected void PlayRandomClip(int AudioSourceNo, int fromVar, int toVar)
    {
        // toVar is exclusive for Random.Range, so the clip at toVar is never chosen.
        if (toVar <= variationClips.Length - 1 && fromVar >= 0) {
            SetAudioClip(variationClips[Random.Range(fromVar, toVar)], AudioSourceNo);
            Play(AudioSourceNo);
        }
    }
}
