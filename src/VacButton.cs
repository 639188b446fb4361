/*
 * Button that powers up a vacuum lift. On load it turns the lift on at once if the save says so,
 * and then snaps the visuals to their lit look. Entering the trigger shows an ACTIVATE prompt.
 * Pressing X inside sets the lift to PoweringUp, saves it, and runs fader. fader fades the button,
 * then the power-line glow, and then switches the lift ON.
 */
using System.Collections;
using DG.Tweening;

using System.Collections.Generic;
using UnityEngine;

public class VacButton : SoundBase {

    [SerializeField]
    private VacLift vacLift=null;
   
    [Header("Regular Lift Controls", order = 0)]

    [SerializeField]
    private SpriteRenderer ButtonEnableSprites = null;

    [SerializeField]
    private SpriteRenderer offPanel = null;
    [SerializeField]
    private SpriteRenderer sr = null;
    [SerializeField]
    private Sprite[] ButtonEnableFrames=null;

    [Header("Power Line to Lift", order = 0)]

    [SerializeField]
    private SpriteRenderer[] GlowSprits=null;
    
    public bool buddaVaclift;

    [SerializeField]
    private Transform buttonInfoPos=null;
    private float maxGlowAlpha = 1f;
    
    [SerializeField]
    protected int vacuumLiftNumber=-1;

     protected Color endColor;
    protected Color noAlpha;


    private float speed = 1f;

	private void Awake()
	{
        // Done in Awake so that the lift is already ON when Initialize checks it in Start;
        // buddaVaclift buttons skip this.
        if(SaveLoad.LoadVacLifts(vacuumLiftNumber)&&!buddaVaclift)
        {
            vacLift.TurnOnLift();
        }
    }

	// Use this for initialization
	void Start () {
        Initialize();
    }
    protected void Initialize()
    {
        // The lit colour is the first glow sprite's RGB at full alpha, and noAlpha is the same
        // colour fully clear, so GlowSprits needs at least one entry.
        endColor = new Color(GlowSprits[0].color.r, GlowSprits[0].color.g, GlowSprits[0].color.b, maxGlowAlpha);
        noAlpha = endColor;
        noAlpha.a = 0;
        if (vacLift.GetVacuumState() == VacLift.VacuumStatus.ON)
        {
            QuickTurnOnLift();
        }

    }

    void QuickTurnOnLift()
    {
        // Buttons without sr only have glow sprites to light.
        if (sr != null)
        {
            // Frame 2 is the final lit frame, the same one fader ends on.
            sr.sprite = ButtonEnableFrames[2];
            ButtonEnableSprites.color = endColor;
            offPanel.color = noAlpha;

        }
        foreach(var t in GlowSprits)
        {
            t.color = endColor;
        }
    }

    protected void TurnOnVacuumLift()
    {
        vacLift.PowerUpLift();
        DOCanvas._DO.FadeOut();
        if (sr != null)
        {
            // With a button sprite, this runs a 2 s button fade and then a 1.5 s glow fade.
            // Without one, it runs a single 2 s glow fade that turns the lift on at its end.
            StartCoroutine(fader(2f, new SpriteRenderer[]{ButtonEnableSprites}, ButtonEnableFrames, 1.5f));
            
        }
        else if(sr==null)
        {
            StartCoroutine(fader(2f, GlowSprits,null,0f));
        }
    }
    /// <summary>
    /// Puts the lift and its glow line straight into the on state in colour c, with no fade.
    /// </summary>
    protected void LoadFromSaveTurnOnBuddaLift(Color c)
    {
        vacLift.TurnOnLift();
        foreach (var t in GlowSprits)
        {
            t.color = c;
        }

    }

	private void OnTriggerStay2D(Collider2D c)
	{
		// X must be pressed while the lift is OFF. Because PowerUpLift moves it to PoweringUp,
		// later presses no longer trigger this.
		if(vacLift.GetVacuumState()==VacLift.VacuumStatus.OFF&&c.tag=="Player"&&PlayerInputs._PI.GetButtonXDown()&&PlayerInfo._PI.GetState()==PlayerInfo.playerStates.Normal)
        {
            // Reverts the audio snapshot that trigger enter switched to.
            SnapShotManager._snap.Revert();
            TurnOnVacuumLift();
            SaveLoad.SaveVACLift(vacuumLiftNumber);
        }
	}
    /// <summary>
    /// Only an OFF lift shows the prompt, so a powered lift stays quiet.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D c)
    {
        if (vacLift.GetVacuumState() == VacLift.VacuumStatus.OFF && c.tag == "Player" && PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal)
        {
            SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.Outside_Reading_Text_Box, 1f);
            Play(2);
            DOCanvas._DO.FadeIn("ACTIVATE");
            DOCanvas._DO.teleport(buttonInfoPos.position);

        }
    }
    private void OnTriggerExit2D(Collider2D c)
    {
        if (vacLift.GetVacuumState() == VacLift.VacuumStatus.OFF && c.tag == "Player" && PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal)
        {
            Stop(2);
            SnapShotManager._snap.Revert();
            DOCanvas._DO.FadeOut();
        }
    }

    /// <summary>
    /// Fades srs from clear to the lit colour over t seconds; spriteHolder is null for a glow-only
    /// pass, and secondTimer picks what follows.
    /// </summary>
    IEnumerator fader(float t,SpriteRenderer[] srs,Sprite[] spriteHolder,float secondTimer)
    {
        float amount = 0f;
        bool fiftyPercent=false;
        float maxTime = t;
        // Plays sound 0 for the button stage and sound 1 for the glow stage.
        if(secondTimer > 0)
        {
            Play(0);
        }
        else if(secondTimer==0)
        {
            Play(1);
        }
        while (t > 0)
        {
            // amount runs from 0 to 1 as t counts down: with maxTime 2 and t 0.5, amount is 1 −
            // 0.25 = 0.75.
            amount = 1 - 1f / maxTime * t;
            if (spriteHolder != null)
            {
                // From the halfway point on, the button shows frame 1.
                if (amount >= .5f&&!fiftyPercent)
                {
                    sr.sprite = spriteHolder[1];
                }
                offPanel.color = Color.Lerp(endColor, noAlpha, amount);
            }
            foreach (var s in srs)
            {
                s.color = Color.Lerp(noAlpha, endColor, amount);
            }
            t -= Time.deltaTime;
            yield return new WaitForFixedUpdate();
        }
        if (spriteHolder != null)
        {
            sr.sprite = spriteHolder[2];
        }
        if (secondTimer > 0)
        {

            // Chains the glow pass; that pass has secondTimer 0, so it is the one that turns the
            // lift ON.
            StartCoroutine(fader(secondTimer, GlowSprits, null, 0f));
        }
        else if(secondTimer==0)
        {
            vacLift.TurnOnLift();
        }
    }
}
