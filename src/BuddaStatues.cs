/*
 * Runs a statue that the player switches on to power lines leading to a big door. PowerUpStatue
 * moves it from Inactive to Awaiting and starts its glow. While it is Awaiting and the player is
 * in its trigger in the Normal state, an "ACTIVATE" prompt shows, and pressing X activates it.
 * Activation saves the statue under vacuumLiftNumber, registers it with DoorMasterControl, fades
 * the power lines in over three seconds and, for Lift statues, switches on the lift. The static
 * buddaLock is shared by every statue, so no statue can be activated while any fade is running.
 */
using System.Collections;
using UnityEngine;

public class BuddaStatues : VacButton
{
    public enum statueStates
    {
        Inactive,Awaiting,Active
    }
    private enum StatueType
    {
        Lift, NonLift
    }
    [SerializeField]
    [Header("Power Line to BigDoor", order = 0)]
    SpriteRenderer[] toDoorPowerLines;
    [SerializeField]
    Transform msgBoxPos;
    [SerializeField]
    ParticleSystem glowEffect;
    [SerializeField]
    StatueType statueType = new StatueType();

    statueStates currentState;
    static bool buddaLock = false;
    public Color buddaEndColor = new Color(1, 1, 1, 1);


    private static string zero = "0";

    IEnumerator fader(float t, SpriteRenderer[] srs)
    {
        // Because the lock is static, OnTriggerStay2D on every statue ignores X presses until this
        // fade finishes.
        buddaLock = true;
        float amount = 0;
        float maxTime = t;
        DoorMasterControl._DMC.ActivatePowerLineSound();
        
        while (t > 0)
        {
            // Progress rises from 0 toward 1 as t counts down; for example, with maxTime 3 and t
            // 1.5, amount is 0.5.
            amount = 1 - (1f / maxTime * t);
            foreach (SpriteRenderer s in srs)
            {
                s.color = Color.Lerp(noAlpha, endColor, amount);
            }
            t -= Time.deltaTime;
            yield return new WaitForFixedUpdate();
        }
        buddaLock = false;
    }

    public void TurnOnLift()
    {
        TurnOnVacuumLift();
    }

    private void Start()
    {
        // A statue already saved as on skips the Awaiting step and is restored as Active at once.
        if (SaveLoad.BuddaStatues[vacuumLiftNumber])
        {
            LoadFromSave();   
        }
        // Runs after any restore, whether or not the statue was saved.
        Initialize();
    }


    public void PowerUpStatue()
    {
        glowEffect.SetEmission(true);
        currentState = statueStates.Awaiting;
    }

    //Player has touched them
    private void ActivateStatue()
    {
        //Save that this statue is on
        SaveLoad.BuddaStatues[vacuumLiftNumber] = true;
        // Setting Active first makes the Awaiting checks in the trigger handlers fail, so one
        // statue cannot activate twice.
        currentState = statueStates.Active;
        DoorMasterControl._DMC.AddBudda();
        DOCanvas._DO.FadeOut();
        StartCoroutine(fader(3, toDoorPowerLines));
        if (statueType == StatueType.Lift)
            TurnOnLift();
    }

    private void LoadFromSave()
    {
        // Unlike ActivateStatue, this uses the load-specific DoorMasterControl call and sets the
        // final colour directly, with no fade or power line sound.
        currentState = statueStates.Active;
        DoorMasterControl._DMC.LoadFromSaveAddBudda();
        foreach (SpriteRenderer s in toDoorPowerLines)
        {
            s.color = buddaEndColor;
        }
        if (statueType == StatueType.Lift)
            LoadFromSaveTurnOnLift();
    }

    public void LoadFromSaveTurnOnLift()
    {
        LoadFromSaveTurnOnBuddaLift(buddaEndColor);
    }

    private void OnTriggerEnter2D(Collider2D c)
    {
        if (c.tag == "Player" && currentState == statueStates.Awaiting && PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal)
        {
            DOCanvas._DO.teleport(msgBoxPos.position);
            DOCanvas._DO.FadeIn("ACTIVATE");
        }
    }
    private void OnTriggerExit2D(Collider2D c)
    {
        if (c.tag == "Player")
        {
            DOCanvas._DO.FadeOut();
        }
    }
    private void OnTriggerStay2D(Collider2D c)
    {
        if (buddaLock == false && c.tag == "Player" && currentState == statueStates.Awaiting && PlayerInputs._PI.GetButtonXDown() && PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal)
        {
            ActivateStatue();
        }
    }

    IEnumerator FadeInTablet(float t)
    {
        float tmax = t;
        while (t > 0)
        {
            float amount = 1 - (1f / tmax * t);
            t -= Time.deltaTime;
            yield return new WaitForFixedUpdate();
        }
    }


}
