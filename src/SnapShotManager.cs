/*
 * Holds the audio mixer snapshots, indexed by SnapShotNames value, and moves the mixer between
 * them. The three-argument Trans records the snapshot both for saving and for Revert. The
 * four-argument Trans records it only for saving. While LockChanges is true, no transition
 * happens, but the snapshots are still recorded. Awake registers the instance and starts on
 * Outside.
 */
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Manager for the snapshots that are available in the mixer
/// </summary>
public class SnapShotManager : MonoBehaviour
{
    /// <summary>
    /// Order must match SnapShotNames, because the enum value is used as the index.
    /// </summary>
    [SerializeField]
    AudioMixerSnapshot [] snapshots;

    public enum SnapShotNames
    {
        Big_Door_Open, Default, End_Of_Game, Inside, Inside_Reading_Text_Box, Outside, Outside_Reading_Text_Box, Paused_Inventory_Open, Placing_Tablets_Teleporting, Underwater,Outro_Level,
        Outro_Level_Deity_Talking,Outro_Level_Reading_Textbox, Intro
    }

    public bool Outside = true;

    public static SnapShotManager _snap;
    public bool LockChanges = false;

    public bool finalScene = false;

    SnapShotNames SavedSnapShot;

    SnapShotNames lastSnap;
    float lastTime;

    private void Awake()
    {
        _snap = this;
        Trans(SnapShotNames.Outside, 1f);
    }
    public SnapShotNames GetSavedSnapShot()
    {
        return SavedSnapShot;
    }
    public SnapShotNames GetSnapShot()
    {
        return SavedSnapShot;
    }
    public void Trans(SnapShotNames s, float time)
    {
        SavedSnapShot = s;
        lastSnap = s;
        lastTime = time;
        if (!LockChanges) {
            snapshots[(int)s].TransitionTo(time);
        }
    }
    /// <summary>
    /// Leaves lastSnap alone, so a later Revert returns to the snapshot from the last
    /// three-argument Trans call.
    /// </summary>
    public void Trans(SnapShotNames s, float time, bool ignoreSave)
    {
        SavedSnapShot = s;
        if (!LockChanges) {
            snapshots[(int)s].TransitionTo(time);
        }
    }
    void ChangeSnapShot(SnapShotNames s)
    {

    }
    public void Revert()
    {
        if (!LockChanges) {
            snapshots[((int)lastSnap)].TransitionTo(lastTime);
        }

    }
}
