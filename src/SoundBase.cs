using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Base Sound Class, contains fuctions for playing, stoping, and adding named parameters to the audio source.
/// </summary>
public class SoundBase : MonoBehaviour
{
    public enum Volumes
    {
        Null, Increase, Decrease
    }

    [SerializeField]
    AudioSource [] AudioSources;

    bool slowerRunning = false;

    Volumes lastVol;
    IEnumerator lastCoro;

    WaitForFixedUpdate wfu = new WaitForFixedUpdate();

    /// <summary>
    /// Plays a sound then plays another sound after a predefined amount of time
    /// </summary>
    protected void HeadBody(int head, int body, float diff)
    {
        Play(head);
        StartCoroutine(HeadBodyCoro(body, diff));
    }

    /// <summary>
    /// Does the mathematics for playing a body sound after a predefined amount of time
    /// </summary>
    IEnumerator HeadBodyCoro(int body, float t)
    {
        // The delay counts scaled time, so it stops while timeScale is 0.
        while (t>=0f) {
            t -= Time.deltaTime;
            yield return wfu;
        }
        Play(body);
    }

    /// <summary>
    /// Fades the volume of an audio source up or down depending on the volume specified in the volumes enumerator
    /// </summary>
    protected  void FadeVolume(int sourceNumber,Volumes v)
    {
        switch(v) {
            case Volumes.Increase:
                // A fade starts only when the direction changes and no fade is running. Repeating
                // the same direction does nothing, and a reversal during a 0.1 s fade is ignored.
                if (AudioSources[sourceNumber].volume < 1f && !slowerRunning) {
                    if(lastVol != v) {
                        slowerRunning = false;
                        if(lastCoro != null) {
                            StopCoroutine(lastCoro);
                        }
                        lastVol = Volumes.Increase;
                        // lastVol and slowerRunning are shared across every source, so fades on
                        // different sources block each other.
                        lastCoro = SlowUp(0.1f, AudioSources[sourceNumber], v);
                        StartCoroutine(lastCoro);
                        
                    }
                }
                break;
            case Volumes.Decrease:
                if(AudioSources[sourceNumber].volume > 0f && !slowerRunning) {
                    if (lastVol != v) {
                        slowerRunning = false;
                        if (lastCoro != null) {
                            StopCoroutine(lastCoro);
                        }
                        lastVol = Volumes.Decrease;
                        lastCoro = SlowUp(0.1f, AudioSources[sourceNumber], v);
                        StartCoroutine(lastCoro);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Handles the interpolation of the volume on an audio source
    /// </summary>
    IEnumerator SlowUp(float t, AudioSource au, Volumes v)
    {
        float tmax = t;
        slowerRunning = true;
        while (t >= 0f && slowerRunning) {
            float amount = 0;
            switch (v) {
                case Volumes.Increase:
                    // This ramps over about 0.1 s, from 0 to 1 when rising and from 1 to 0 when
                    // falling. It always starts from 0 or 1, not from the current volume.
                    amount = 1 - (1 / tmax * t);
                    break;
                case Volumes.Decrease:
                    amount = 1  / tmax * t;
                    break;
            }
            au.volume = Mathf.Lerp(0, 1, amount);    
            t -= Time.deltaTime;
            yield return wfu;
        }
        slowerRunning = false;
    }

    /// <summary>
    /// Sets the audio clip on the specific audio source parameter in the inspector
    /// </summary>
    protected void SetAudioClip(AudioClip ac, int sourceNumber)
    {
        AudioSources[sourceNumber].clip = ac;
    }
    /// <summary>
    /// plays the audio source specified, if the audio source is already playing then it will do nothing
    /// </summary>
    protected void Play(int sourceNumber)
    {
        // A null entry is skipped, as in Stop and Player.
        if ((AudioSources[sourceNumber] != null) && (!AudioSources[sourceNumber].isPlaying)) {
            AudioSources[sourceNumber].Play();
        }
    }
    /// <summary>
    /// Randomly picked out of two values on the source number
    /// </summary>
    protected void Player(int from, int to)
    {
        // The upper bound is exclusive, so Player(0, 2) picks source 0 or 1.
        int i = Random.Range(from, to);
        if ((AudioSources[i] != null) && (!AudioSources[i].isPlaying)) {
            AudioSources[i].Play();
        }
    }
    /// <summary>
    /// Stops the audio source if it is currently playing
    /// </summary>
    protected void Stop(int sourceNumber)
    {
        if ((AudioSources[sourceNumber] != null) && (AudioSources[sourceNumber].isPlaying)) {
            AudioSources[sourceNumber].Stop();
        }
    }
    /// <summary>
    /// Mutes or unmutes the audio source specified
    /// </summary>
    protected void Mute(int sourceNumber, bool muteAudio)
    {
        if(AudioSources[sourceNumber] != null) {
            AudioSources[sourceNumber].mute = muteAudio;
        }
    }

    /// <summary>
    /// Allows the user to specify the change of a named parameter, value channged over x amount of time, can play realtime or not.
    /// </summary>
    protected void ChangeNamedParameter(int sourceNumber, string namedParam, float value, float overTime, bool useRealtime, float interval = 0.1f)
    {
        AudioMixerGroup amg = getAudioMixer(sourceNumber);
        if (useRealtime) {
            StartCoroutine(Realtimer(overTime, interval, amg, value, namedParam));
        } else if(!useRealtime) {
            StartCoroutine(Realtimer(overTime, amg, value, namedParam));
        }
    }

    /// <summary>
    /// Instantly changes the value of the named parameter on the AudioMixer
    /// </summary>
    protected void ChangeNamedParameter(int sourceNumber, string namedParam, float value)
    {
        AudioMixerGroup amg = getAudioMixer(sourceNumber);
        amg.audioMixer.SetFloat(namedParam, value);
    }
    /// <summary>
    /// Returns a mixer back to it's mixer values
    /// </summary>
    protected void ChangeNamedParameter(int sourceNumber, string namedParam) {
        AudioMixerGroup amg = getAudioMixer(sourceNumber);
        amg.audioMixer.ClearFloat(namedParam);
    }
    AudioMixerGroup getAudioMixer(int sourceNumber)
    {
        return AudioSources[sourceNumber].outputAudioMixerGroup;
    }

    /// <summary>
    /// Changes the value of a named parameter over an X amount of time using realtime delegates
    /// </summary>
    IEnumerator Realtimer(float t, float waitInterval, AudioMixerGroup amg, float value, string param)
    {
        float tmax = t;
        float valueCurrent = 0;
        // Interpolation starts from the parameter's current value. If GetFloat fails, valueCurrent
        // is 0.
        amg.audioMixer.GetFloat(param, out valueCurrent);
        while (t > 0f) {
            float amount = 1 - (1 / tmax * t);
            amg.audioMixer.SetFloat(param, Mathf.Lerp(valueCurrent, value, amount));
            // Time is subtracted per interval, not measured. For example, 1 s with a 0.1 s
            // interval gives 10 steps; the target value is set once they end.
            t -= waitInterval;
            // Each step waits its own interval, so overlapping fades keep their own steps.
            yield return new WaitForSecondsRealtime(waitInterval);
        }
        amg.audioMixer.SetFloat(param, value);
    }
    /// <summary>
    /// Changes the value of a named parameter over an X amount of time not using realtime delegates
    /// </summary>
    IEnumerator Realtimer(float t, AudioMixerGroup amg, float value , string param)
    {
        float tmax = t;
        float valueCurrent = 0;
        amg.audioMixer.GetFloat(param, out valueCurrent);
        // The loop exits before amount reaches 1, so the target value is set once it ends.
        while(t >0f) {
            float amount = 1 - (1 / tmax * t);
            amg.audioMixer.SetFloat(param, Mathf.Lerp(valueCurrent, value, amount));
            t -= Time.deltaTime;
            yield return wfu;
        }
        amg.audioMixer.SetFloat(param, value);
    }
}
