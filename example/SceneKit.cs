using System;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Builds objects as a scene file would hold them: GameObjects, components and their serialized
/// fields. The example and the tests build their scenes with it.
/// </summary>
public static class SceneKit
{
    public static GameObject Make(string name, Vector3 position = default, Transform parent = null)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.position = position;
        return go;
    }

    /// <summary>Adds a component and sets its fields by name.</summary>
    public static T Add<T>(GameObject go, params (string field, object value)[] fields) where T : Component, new()
    {
        T c = go.AddComponent<T>();
        foreach (var (field, value) in fields)
            Host.Set(c, field, value);
        return c;
    }

    /// <summary>Gives a SoundBase n audio sources, each with a one-second clip.</summary>
    public static T Sounds<T>(T sound, int n) where T : SoundBase
    {
        var sources = new AudioSource[n];
        for (int i = 0; i < n; i++)
        {
            sources[i] = sound.gameObject.AddComponent<AudioSource>();
            sources[i].clip = AudioClip.Create("clip" + i, 44100, 1, 44100, false);
        }
        Host.Set(sound, "AudioSources", sources);
        return sound;
    }

    /// <summary>The snapshot manager with one snapshot of the mixer per name.</summary>
    public static SnapShotManager SnapShots(out AudioMixer mixer)
    {
        mixer = new AudioMixer(new System.Collections.Generic.Dictionary<string, float> { ["Volume"] = 0f });
        string[] names = Enum.GetNames(typeof(SnapShotManager.SnapShotNames));
        var snapshots = new AudioMixerSnapshot[names.Length];
        for (int i = 0; i < names.Length; i++)
            snapshots[i] = new AudioMixerSnapshot { name = names[i], audioMixer = mixer };
        return Add<SnapShotManager>(Make("SnapShotManager"), ("snapshots", snapshots));
    }
}
