using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gives a Random gong when delegated to for a period of time
/// </summary>
public class GongChoice : SoundBase
{
    [SerializeField]
    AudioClip [] GongClips;

    void PlayGong()
    {
        SetAudioClip(GongClips[Random.Range(0, GongClips.Length)], 0);
        Play(0);
    }
    void Start()
    {
        StartCoroutine(TenTimer());
    }
    IEnumerator TenTimer()
    {
        while(true) {
            PlayGong();
            // The wait uses realtime, so the gong keeps sounding every 10 seconds while the game
            // is paused.
            yield return new WaitForSecondsRealtime(10f);
        }
    }
}
