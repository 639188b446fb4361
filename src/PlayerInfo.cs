using System.Collections;
using UnityEngine;

/// <summary>
/// The player's state, UI sounds and input delay.
/// </summary>
public class PlayerInfo : SoundBase
{
    public enum playerStates { Normal, Shuffle, Inventory, Flying }
    /// <summary>
    /// Each value is the index of its audio source.
    /// </summary>
    public enum UISound { Select, Back, Move }

    public static PlayerInfo _PI;

    playerStates currentState = playerStates.Normal;
    bool delayed;
    float delayTime;
    bool jumpAfterDelay;
    bool keyboardInUse;

    WaitForFixedUpdate wfu = new WaitForFixedUpdate();

    void Awake()
    {
        _PI = this;
    }

    void Start()
    {
        // A loaded game puts the player where the save was made.
        if (SaveLoad.dataLoaded)
        {
            transform.position = SaveLoad.GetPlayerPosition();
        }
    }

    public playerStates GetState()
    {
        return currentState;
    }

    public void SetState(playerStates s)
    {
        currentState = s;
    }

    public void PlayUI(UISound s)
    {
        Play((int)s);
    }

    /// <summary>
    /// IsDelayed is true for t seconds; a new delay replaces the time left. With restoreJump, jumping
    /// is allowed again when the delay ends.
    /// </summary>
    public void StartDelay(float t, bool restoreJump = true)
    {
        delayTime = t;
        jumpAfterDelay = jumpAfterDelay || restoreJump;
        if (!delayed)
        {
            StartCoroutine(Delay());
        }
    }

    IEnumerator Delay()
    {
        delayed = true;
        while (delayTime > 0)
        {
            delayTime -= Time.deltaTime;
            yield return wfu;
        }
        delayed = false;
        if (jumpAfterDelay)
        {
            jumpAfterDelay = false;
            rbPhysics._rb.SetJump(true);
        }
    }

    public bool IsDelayed()
    {
        return delayed;
    }

    public void setKeyboard()
    {
        keyboardInUse = true;
    }
}
