/*
 * Tests the audio helpers and what drives them: SnapShotManager's transitions, reverts and lock, a
 * gong timed in real time under a zero time scale, SoundBase's fades and mixer parameters reached
 * through Voice, the prompt canvas choosing snapshots by area, and the main level's fade-in.
 * Results are read from the mixer's snapshot and parameters, from audio sources and from images
 * after Host.Frame or Host.Run advance time.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static SceneKit;

/// <summary>Sound, snapshots, prompts and the level's fade-in.</summary>
public class SoundTests : GameTest
{
    /// <summary>A script that uses SoundBase's fades and mixer parameters.</summary>
    class Voice : SoundBase
    {
        /// <summary>
        /// Each wrapper works on index 0; Reset uses the overload that takes only a name.
        /// </summary>
        public void Fade(Volumes v) => FadeVolume(0, v);
        public void Param(string name, float value, float time, bool realtime) => ChangeNamedParameter(0, name, value, time, realtime);
        public void Reset(string name) => ChangeNamedParameter(0, name);
        public void PlayFirst() => Play(0);
    }

    /// <summary>
    /// One second of mono audio: 44100 samples at 44100 Hz.
    /// </summary>
    static AudioClip Clip() => AudioClip.Create("gong", 44100, 1, 44100, false);

    [Fact]
    public void SnapshotsTransitionRevertToTheLastPlainOneAndHoldWhileLocked()
    {
        SnapShotManager snap = SnapShots(out AudioMixer mixer);
        Host.Frame();
        Assert.Equal("Outside", mixer.currentSnapshot.name);
        snap.Trans(SnapShotManager.SnapShotNames.Inside, 1f);
        // Passing false leaves Inside as the last plain snapshot, so Revert returns to Inside
        // while GetSnapShot still reports Paused_Inventory_Open.
        snap.Trans(SnapShotManager.SnapShotNames.Paused_Inventory_Open, 1f, false);
        Assert.Equal("Paused_Inventory_Open", mixer.currentSnapshot.name);
        snap.Revert();
        Assert.Equal("Inside", mixer.currentSnapshot.name);
        Assert.Equal(SnapShotManager.SnapShotNames.Paused_Inventory_Open, snap.GetSnapShot());
        // While locked, neither Trans nor Revert changes the playing snapshot, but the requested
        // Underwater is kept as the saved one.
        snap.LockChanges = true;
        snap.Trans(SnapShotManager.SnapShotNames.Underwater, 0f);
        snap.Revert();
        Assert.Equal("Inside", mixer.currentSnapshot.name);
        Assert.Equal(SnapShotManager.SnapShotNames.Underwater, snap.GetSavedSnapShot());
    }

    [Fact]
    public void AGongSoundsEveryTenSecondsOfRealTimeEvenWhilePaused()
    {
        GongChoice gong = Sounds(Add<GongChoice>(Make("Gong"), ("GongClips", new[] { Clip(), Clip() })), 1);
        AudioSource source = gong.GetComponent<AudioSource>();
        // Time is stopped, so the gong must keep real time: it plays at once, is silent by 5
        // seconds and plays again after 10.1.
        Time.timeScale = 0f;
        Host.Frame();
        Assert.True(source.isPlaying);
        Host.Run(5f);
        Assert.False(source.isPlaying);
        Host.Run(5.1f);
        Assert.True(source.isPlaying);
    }

    [Fact]
    public void VolumeFadesOnceADirectionAndMixerParametersMoveOverTimeAndClear()
    {
        Voice v = Sounds(Add<Voice>(Make("Voice")), 1);
        AudioSource source = v.GetComponent<AudioSource>();
        // A mixer whose only parameter, Pitch, starts at 1.
        var mixer = new AudioMixer(new Dictionary<string, float> { ["Pitch"] = 1f });
        source.outputAudioMixerGroup = new AudioMixerGroup { audioMixer = mixer };
        source.volume = 0f;
        Host.Frame();
        // A fade up from 0 passes 0.75 within 0.2 seconds and a fade down drops below 0.25; a
        // second Decrease in a row does nothing, leaving 0.5.
        v.Fade(SoundBase.Volumes.Increase);
        Host.Run(0.2f);
        Assert.True(source.volume > 0.75f);
        v.Fade(SoundBase.Volumes.Decrease);
        Host.Run(0.2f);
        Assert.True(source.volume < 0.25f);
        source.volume = 0.5f;
        v.Fade(SoundBase.Volumes.Decrease);
        Host.Run(0.2f);
        Assert.Equal(0.5f, source.volume);

        // Going from 1 to 2 over one second of game time gives about 1.5 at 0.5 seconds, 1 + (2 -
        // 1) × 0.5, and close to 2 by 1.1 seconds.
        v.Param("Pitch", 2f, 1f, false);
        Host.Run(0.5f);
        mixer.GetFloat("Pitch", out float half);
        Assert.InRange(half, 1.4f, 1.6f);
        Host.Run(0.6f);
        mixer.GetFloat("Pitch", out float end);
        Assert.InRange(end, 1.95f, 2f);
        // The real-time change reaches exactly 3; Reset then puts Pitch back to its starting 1.
        v.Param("Pitch", 3f, 1f, true);
        Host.Run(1.1f);
        mixer.GetFloat("Pitch", out float realtimeEnd);
        Assert.Equal(3f, realtimeEnd);
        v.Reset("Pitch");
        mixer.GetFloat("Pitch", out float cleared);
        Assert.Equal(1f, cleared);
    }

    [Fact]
    public void PlaySkipsAMissingSource()
    {
        // The single AudioSources slot is empty; the test passes if PlayFirst does not throw.
        Voice v = Add<Voice>(Make("Voice"), ("AudioSources", new AudioSource[1]));
        Host.Frame();
        v.PlayFirst();
    }

    [Fact]
    public void APromptShowsItsTextFadesBySnapshotAreaAndNotesThePlayerPositionInTheMainLevel()
    {
        Level l = Level.Build(new Vector3(7, 3));
        Host.Frame();
        // In the main level a prompt sets its text, switches to the reading snapshot for the
        // current area and records the player's (7, 3).
        l.Prompt.FadeIn("HELLO");
        Assert.Equal("HELLO", l.PromptText.text);
        Assert.Equal("Outside_Reading_Text_Box", l.Snapshot);
        Assert.Equal(new Vector3(7, 3), SaveLoad.GetPlayerPosition());
        Host.Run(0.6f);
        Assert.Equal(1f, l.PromptImage.color.a);
        Assert.Equal(Color.black, l.PromptText.color);
        l.Prompt.FadeOut();
        Assert.Equal("Outside", l.Snapshot);
        Host.Run(0.6f);
        Assert.Equal(0f, l.PromptImage.color.a);

        // With Outside false the Inside pair is used; with finalScene set the Outro_Level pair
        // wins even though Outside is still false.
        SnapShotManager._snap.Outside = false;
        l.Prompt.FadeIn("IN");
        Assert.Equal("Inside_Reading_Text_Box", l.Snapshot);
        l.Prompt.FadeOut();
        Assert.Equal("Inside", l.Snapshot);
        SnapShotManager._snap.finalScene = true;
        l.Prompt.FadeIn("END");
        Assert.Equal("Outro_Level_Reading_Textbox", l.Snapshot);
        l.Prompt.FadeOut();
        Assert.Equal("Outro_Level", l.Snapshot);

        // After Shack is loaded, a prompt leaves the recorded position at (7, 3).
        SceneManager.LoadScene("Shack");
        l.Player.transform.position = new Vector3(1, 1);
        l.Prompt.FadeIn("SHACK");
        Assert.Equal(new Vector3(7, 3), SaveLoad.GetPlayerPosition());
    }

    [Fact]
    public void TheLevelFadesInRestoresPlayerCollisionsAndTheIntroSetsItsSnapshot()
    {
        SnapShots(out AudioMixer mixer);
        int player = LayerMask.NameToLayer("Player"), ground = LayerMask.NameToLayer("Ground");
        // Ignored beforehand so the test can see the fade-in restore the collision.
        Physics2D.IgnoreLayerCollision(player, ground, true);
        Image img = Add<Image>(Make("Fade"), ("color", new Color(1, 1, 1, 0)));
        // With ftype 1, one frame later the image colour is opaque white at canvas alpha 0 and the
        // Intro snapshot is active.
        Add<mainLevelFadeIn>(Make("FadeIn"), ("img", img), ("ftype", 1));
        Host.Frame();
        Assert.False(Physics2D.GetIgnoreLayerCollision(player, ground));
        Assert.Equal(Color.white, img.color);
        Assert.Equal(0f, img.canvasRenderer.GetAlpha());
        Assert.Equal("Intro", mixer.currentSnapshot.name);
    }
}
