/*
 * Drives the pause-menu tablet inventory, a two-row grid of six archway slots with a cursor,
 * tablet icons and arch markers. Other scripts feed progress in through the public Found, Load and
 * Placed methods, which recolour icons and unlock slots in CursorAllowed. FixedUpdate switches on
 * menuState: while the menu is deactivated it waits for Y to open it, and while it is open
 * InputMaster moves the cursor, closes the menu on Y or B, or starts the archway flight on X.
 * Opening and closing run through FadeOutCanvas, which fades two groups of renderers in turn and
 * commits the target state only when the fade ends, so input is ignored while the menu fades.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CanvasInventory : SoundBase
{
    /// <summary>
    /// Cursor highlight per slot, indexed by CursorStates: 0-2 form the top row and 3-5 the bottom
    /// row, and UpdateCursorSelection shows exactly one of them.
    /// </summary>
    [SerializeField]
    private Image[] cursorPos; // Up 0 - 5
    /// <summary>
    /// Tablet icons indexed by TabletType; the Tablet colour marks a held tablet and white marks
    /// one placed in its arch.
    /// </summary>
    [SerializeField]
    private Image[] tabletLightups; // Tab 0 - 5
    /// <summary>
    /// Elements 0 and 1 are switched on with the first found arch, and element 1 is tinted red when
    /// the menu opens outside MainLevel.
    /// </summary>
    [SerializeField]
    private Graphic[] XButtonStatus; // Boxes 0 - 3 with Unlock Boxes
    /// <summary>
    /// The second group faded by FadeOutCanvas; GetParts removes these from allParts so the two
    /// groups never overlap.
    /// </summary>
    [SerializeField]
    private CanvasRenderer[] TabletPieces;
    [SerializeField]
    private Image[] ArchFoundLightUp; //6
    /// <summary>
    /// World archway transforms, indexed like the cursor slots; the flight targets the selected
    /// one.
    /// </summary>
    [SerializeField]
    private Transform[] archways;
    [SerializeField]
    private bool inventoryCanbeOpened = true; //Disable for story reasons
    /// <summary>
    /// Switched on when the menu opens and off when it closes; UnFadeOut expects each one to carry
    /// a Graphic.
    /// </summary>
    [SerializeField]
    private GameObject[] pieces;

    public enum MenuStates
    {
        MenuJustActivated,
        MenuActive,
        MenuDeactivated,
        FlyToTarget,
        MenuFoundNew,
    };

    /// <summary>
    /// The numeric values double as indices into cursorPos, archways and CursorAllowed, and are
    /// cast to and from TabletType.
    /// </summary>
    private enum CursorStates
    {
        TopLeft1,
        TopMid2,
        TopRight3,
        BottomLeft4,
        BottomMid5,
        BottomRight6
    };

    private enum Directions
    {
        Left,
        Right,
        Up,
        Down
    };

    /// <summary>
    /// Set in Awake, where each instance overwrites it, so other scripts reach the last instance to
    /// wake.
    /// </summary>
    public static CanvasInventory _CVI;

    private Color noTablet = new Color(192 / 255f, 187 / 255f, 164 / 255f);
    private Color Tablet = new Color(54 / 255f, 54 / 255f, 52 / 255f);
    /// <summary>
    /// Fully transparent start colour for the arch fade in the found-new menu.
    /// </summary>
    private Color ArchNotFound = new Color(1, 1, 1, 0);
    private Color fullWhite = new Color(1, 1, 1, 1);

    /// <summary>
    /// Length in seconds of the found-new arch fade run by ColorFade.
    /// </summary>
    private float tabletFadeInDuration = 3f;
    /// <summary>
    /// Child renderers minus TabletPieces, rebuilt by GetParts on each open; removed entries are
    /// left as null.
    /// </summary>
    private CanvasRenderer[] allParts;
    private MenuStates menuState = MenuStates.MenuDeactivated;
    private float oldHorz;
    private float oldVert;
    /// <summary>
    /// True from the Y press that opens the menu until the opening delay runs out, so input during
    /// that delay can neither close the menu nor start a flight.
    /// </summary>
    private bool intialDelay;

    private CursorStates cursorSelection;
    /// <summary>
    /// One flag per slot, set when its arch is found; cursor moves skip false slots and a flight
    /// needs the selected slot to be true.
    /// </summary>
    private bool[] CursorAllowed = new bool[6] { false, false, false, false, false, false };

    /// <summary>
    /// Scene made active again by BackToShack.
    /// </summary>
    private Scene tempScene;
    /// <summary>
    /// Reported by IsInShack and cleared by BackToShack.
    /// </summary>
    private bool transportedFromScene;

    private Color locateRed = new Color(195 / 255f, 0, 0, 1);

    public void SetInvetoryCanBeOpened(bool b)
    {
        inventoryCanbeOpened = b;
    }

    public MenuStates GetMenuState()
    {
        return menuState;
    }

    /// <summary>
    /// Unlocks every slot for cursor movement and flight without marking any arch as found or lit.
    /// </summary>
    public void DEBUG_AllArches()
    {
        for (int i = 0; i < CursorAllowed.Length; i++)
            CursorAllowed[i] = true;
    }

    /// <summary>
    /// GetComponentsInChildren skips inactive objects by default, so this must run after pieces are
    /// switched on or their renderers would be missed.
    /// </summary>
    private void GetParts()
    {
        allParts = GetComponentsInChildren<CanvasRenderer>();
        for (int i = 0; i < allParts.Length; i++)
        {
            for (int j = 0; j < TabletPieces.Length; j++)
            {
                if (allParts[i] == TabletPieces[j])
                {
                    allParts[i] = null;
                    break;
                }
            }
        }

    }

    /// <summary>
    /// Only recolours the icon; unlike LoadTabletPlaced it neither enables the icon nor moves the
    /// cursor.
    /// </summary>
    public void TabletPlaced(TabletManager.TabletType t)
    {
        tabletLightups[(int)t].color = fullWhite;
    }

    /// <summary>
    /// Restore path for a placed tablet: colours in the door tablet, moves the cursor to this slot
    /// and shows the icon as placed.
    /// </summary>
    public void LoadTabletPlaced(TabletManager.TabletType t)
    {
        DoorMasterControl._DMC.ColourInTablet();
        cursorSelection = (CursorStates)t;
        tabletLightups[(int)t].enabled = true;
        tabletLightups[(int)t].color = fullWhite;
    }

    /// <summary>
    /// Restore path for a held tablet: shows the icon in the dark held colour.
    /// </summary>
    public void LoadTabletCollected(TabletManager.TabletType t)
    {
        tabletLightups[(int)t].enabled = true;
        tabletLightups[(int)t].color = Tablet;
    }

    /// <summary>
    /// Null entries are the TabletPieces removed by GetParts.
    /// </summary>
    private void BulkPieces(float amount)
    {
        foreach (CanvasRenderer cr in allParts)
        {
            if (cr != null)
                cr.SetAlpha(amount);
        }
    }

    private void RestPieces(float amount)
    {
        foreach (CanvasRenderer cr in TabletPieces)
        {
            cr.SetAlpha(amount);
        }
    }

    /// <summary>
    /// Runs two half-length phases: when fading in, the non-tablet parts ramp first and then
    /// TabletPieces, and when fading out the order is reversed. Alpha is 1 - t/tmax when fading in
    /// and t/tmax when fading out, with t counting down from tmax/2, so with t = 0.85 each phase
    /// lasts about 0.425 s and alpha moves from 0.5 to 1 (in) or from 0.5 to 0 (out).
    /// </summary>
    IEnumerator FadeOutCanvas(float t, bool FadeIn, MenuStates targetState)
    {
        float tmax = t;
        t /= 2f;

        // When fading in, the tablet pieces start hidden so they stay invisible through the first
        // phase; when fading out, they start fully shown.
        foreach (CanvasRenderer cr in TabletPieces)
        {
            if (FadeIn)
                cr.SetAlpha(0);
            else if (!FadeIn)
                cr.SetAlpha(1);
        }

        //Loop for bulk pieces
        while (t > 0)
        {
            float amount = 0;
            if (FadeIn)
                amount = 1 - ((1 / tmax) * t);
            else if (!FadeIn)
                amount = (1 / tmax) * t;

            if (FadeIn)
                BulkPieces(amount);
            else if (!FadeIn)
                RestPieces(amount);

            t -= Time.deltaTime;
            yield return new WaitForFixedUpdate();
        }
        // Restarts the countdown for the second group.
        t = tmax / 2f;
        while (t > 0)
        {
            float amount = 0;
            if (FadeIn)
                amount = 1 - ((1 / tmax) * t);
            else if (!FadeIn)
                amount = (1 / tmax) * t;

            if (!FadeIn)
                BulkPieces(amount);
            else if (FadeIn)
                RestPieces(amount);

            t -= Time.deltaTime;
            yield return new WaitForFixedUpdate();
        }
        
        // The state is committed only here, so InputMaster does not run while the menu fades in.
        menuState = targetState;
        // Closing hands control back: pieces are switched off, the physics menu flag is cleared
        // and the player returns to Normal, which lets FixedUpdate call YInput again.
        if (menuState == MenuStates.MenuDeactivated)
        {
            foreach (GameObject g in pieces)
                g.SetActive(false);
            rbPhysics._rb.SetMenuInactive();
            PlayerInfo._PI.SetState(PlayerInfo.playerStates.Normal);
        }
        // The found-new menu lights the found arch from unseen to white; ColorFade then closes it.
        else if (menuState == MenuStates.MenuFoundNew)
        {
            ArchFoundLightUp[(int)cursorSelection].color = ArchNotFound;
            StartCoroutine(ColorFade(ArchFoundLightUp[(int)cursorSelection], fullWhite, tabletFadeInDuration));
        }
        
    }

    void Awake()
    {
        _CVI = this;
    }

    /// <summary>
    /// Recolours each icon from TabletManager: held but not placed gets the held colour, held and
    /// placed gets white, and an icon whose tablet is not held is left unchanged.
    /// </summary>
    private void CheckTablet()
    {
        for (int i = 0; i < tabletLightups.Length; i++)
        {
             
            if (TabletManager._tm.tabletsInPlace[i])
            {
                Debug.Log(i);
            }

            if (TabletManager._tm.tabletsByPos[i] && !TabletManager._tm.tabletsInPlace[i])
            {
                tabletLightups[i].color = Tablet;
            }
            else if (TabletManager._tm.tabletsByPos[i] && TabletManager._tm.tabletsInPlace[i])
            {
                tabletLightups[i].color = Color.white;
            }
        }
    }

    /// <summary>
    /// Unlocks the slot and moves the cursor onto it, showing only that cursor image; the map arch
    /// turns blue, and the X-button indicators appear with the first arch found.
    /// </summary>
    public void FoundArch(TabletManager.TabletType t)
    {
        ArchFoundLightUp[(int)t].enabled = true;
        CursorAllowed[(int)t] = true;

        cursorPos[(int)cursorSelection].enabled = false;
        cursorSelection = (CursorStates)t;
        foreach(Image i in cursorPos)
        {
            i.enabled = false;
        }
        cursorPos[(int)t].enabled = true;

        MapControl._MC.SetArchColour((int)t, MapControl.Col.Blue);
        
        if(!XButtonStatus[0].enabled)
        {
            XButtonStatus[0].enabled = true;
            XButtonStatus[1].enabled = true;
        }
    }

    /// <summary>
    /// archPos must be 0-5; any other value throws IndexOutOfRangeException from the array access.
    /// </summary>
    public bool IsTeleportAllowed(int archPos)
    {
        return CursorAllowed[archPos];
    }

    /// <summary>
    /// Moves the selection to the tablet's slot, so the next OpenInventory shows the cursor there,
    /// and shows the icon as held.
    /// </summary>
    public void FoundTablet(TabletManager.TabletType t)
    {
        cursorSelection = (CursorStates)t;
        tabletLightups[(int)t].enabled = true;
        tabletLightups[(int)t].color = Tablet;
    }

    /// <summary>
    /// Lerps from the image's current colour to the target with amount 1 - t/tmax; with the 3 s
    /// fade, the colour is halfway after 1.5 s. It then closes the menu, which ends the found-new
    /// display.
    /// </summary>
    IEnumerator ColorFade(Image i, Color to, float t)
    {
        float tmax = t;
        Color from = i.color;
        while (t > 0)
        {
            float amount = 1 - ((1 / tmax) * t);
            t -= Time.deltaTime;
            i.color = Color.Lerp(from, to, amount);
            yield return new WaitForFixedUpdate();
        }
        CloseInventory();
    }

    /// <summary>
    /// Marks a tablet as placed: the cursor moves to its slot, and both the icon and its map arch
    /// turn white.
    /// </summary>
    public void ActivateTablet(TabletManager.TabletType t)
    {
        cursorSelection = (CursorStates)t;
        tabletLightups[(int)t].color = Color.white;
        MapControl._MC.SetArchColour((int)t, MapControl.Col.White);
    }

    /// <summary>
    /// Order matters here: pieces must be active before GetParts collects renderers, and menuState
    /// keeps its value until the fade finishes.
    /// </summary>
    public void OpenInventory()
    {

        // Outside MainLevel the second X indicator is tinted red instantly (duration 0);
        // ActivateFlightCam does not fly there.
        if(SceneManager.GetActiveScene() != SceneManager.GetSceneByName("MainLevel"))
            XButtonStatus[1].CrossFadeColor(locateRed, 0, true, false);
        SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.Paused_Inventory_Open, 1.0f, false);
        PlayerInfo._PI.SetState(PlayerInfo.playerStates.Inventory);
        PlayerAnimationController._pac.SetTabletMode(true);
        rbPhysics._rb.SetMenuActive();
        foreach (GameObject g in pieces)
            g.SetActive(true);         
        // Shows the cursor on the selection X will use: the found-new menu hid them all, and a
        // found tablet moves the selection.
        UpdateCursorSelection();
        GetParts();
        StartCoroutine(FadeOutCanvas(0.85f, true, MenuStates.MenuJustActivated)); 
    }

    /// <summary>
    /// Variant for a newly found arch, with no cursor and no tablet animation mode. It targets
    /// MenuFoundNew, in which FixedUpdate reads no input; FadeOutCanvas then starts ColorFade,
    /// which closes the menu itself.
    /// </summary>
    public void OpenInventoryFound()
    {
        SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.Paused_Inventory_Open, 1.0f, false);
        PlayerInfo._PI.SetState(PlayerInfo.playerStates.Inventory);
        rbPhysics._rb.SetMenuActive();
        foreach (GameObject g in pieces)
            g.SetActive(true);
        NoCursor();
        GetParts();
        StartCoroutine(FadeOutCanvas(0.85f, true, MenuStates.MenuFoundNew));
    }

    /// <summary>
    /// menuState is set to MenuDeactivated before the fade so InputMaster stops at once; YInput
    /// stays off because the player remains in Inventory state until the fade restores Normal.
    /// </summary>
    private void CloseInventory()
    {
        SnapShotManager._snap.Revert();
        PlayerAnimationController._pac.SetTabletMode(false);
        menuState = MenuStates.MenuDeactivated;
        StartCoroutine(FadeOutCanvas(0.85f, false, MenuStates.MenuDeactivated));       
    }

    private void UpdateCursorSelection()
    {
        for (int i = 0; i < cursorPos.Length; i++)
        {
            if (i != (int)cursorSelection)
                cursorPos[i].enabled = false;
            else if (i == (int)cursorSelection)
            {
                cursorPos[i].enabled = true;
            }
        }
    }

    private void NoCursor()
    {
        foreach (Image i in cursorPos)
        {
            i.enabled = false;
        }
    }

    /// <summary>
    /// Opens the menu on Y unless a player delay is running or opening is disabled; the 0.85 s
    /// delay equals the fade length, and intialDelay blocks closing until the delay expires.
    /// </summary>
    void YInput()
    {
        bool _YButtonInput = PlayerInputs._PI.GetButtonYDown();

        if (!PlayerInfo._PI.IsDelayed())
        {
            if (inventoryCanbeOpened && _YButtonInput)
            {
                PlayerInfo._PI.StartDelay(0.85f, false);
                intialDelay = true;
                OpenInventory();
            }
        }
    }

    /// <summary>
    /// Stick movement is read only while no delay is running; button presses are read every step
    /// but are ignored until the opening delay has cleared intialDelay.
    /// </summary>
    void InputMaster()
    {
        float _HorizontalInput = PlayerInputs._PI.GetLHorizontal();
        float _VerticalInput = PlayerInputs._PI.GetLVertical();
        bool _YButtonInput = PlayerInputs._PI.GetButtonYDown();
        bool _BButtonInput = PlayerInputs._PI.GetButtonBDown();
        bool _XButtonInput = PlayerInputs._PI.GetButtonXDown();

        if (!PlayerInfo._PI.IsDelayed())
        {
            intialDelay = false;

            // Horizontal input takes precedence over vertical, and a vertical push in either
            // direction switches rows, because only its magnitude is used.
            if (_HorizontalInput >= .5f)
            {
                oldHorz = _HorizontalInput;
                // This check must pass first: Left, Right and Up loop until they find an allowed
                // slot and would never stop on a row that has none.
                if (CheckViablityOfSelection(Directions.Right))
                {
                    PlayerInfo._PI.PlayUI(PlayerInfo.UISound.Move);
                    PlayerInfo._PI.StartDelay(0.3f, false);
                    Right();
                }
            }
            else if (_HorizontalInput <= -.5f)
            {
                oldHorz = _HorizontalInput;
                if (CheckViablityOfSelection(Directions.Left))
                {
                    PlayerInfo._PI.PlayUI(PlayerInfo.UISound.Move);
                    PlayerInfo._PI.StartDelay(0.3f, false);
                    Left();
                }
            }
            else
            {
                if (Mathf.Abs(_VerticalInput) >= .5f)
                {
                    oldVert = Mathf.Abs(_VerticalInput);
                    if (CheckViablityOfSelection(Directions.Up))
                    {
                        PlayerInfo._PI.PlayUI(PlayerInfo.UISound.Move);
                        PlayerInfo._PI.StartDelay(0.4f, false);
                        Up();
                    }
                }
            }
        }
        // Closing returns at once, so an X pressed in the same step starts no flight.
        if (_YButtonInput || _BButtonInput)
        {
            if (!intialDelay)
            {
                PlayerInfo._PI.PlayUI(PlayerInfo.UISound.Back);
                PlayerInfo._PI.StartDelay(1.1f, false);
                CloseInventory();
                return;
            }
        }
        if (_XButtonInput)
        {
            if (!intialDelay)
            {
                PlayerInfo._PI.PlayUI(PlayerInfo.UISound.Select);
                PlayerInfo._PI.StartDelay(0.5f, false);
                ActivateFlightCam();
            }
        }
    }

    /// <summary>
    /// Requires the selected archway to be discovered; a tablet found for an undiscovered one
    /// leaves the cursor on it, and that archway is not reachable.
    /// </summary>
    void ActivateFlightCam()
    {
        bool anyArchFound = false;
        foreach (bool b in CursorAllowed)
        {
            if (b)
            {
                anyArchFound = b;
                break;
            }
        }

        if (anyArchFound && CursorAllowed[(int)cursorSelection])
        {
            // The flight only happens inside MainLevel.
            bool outsideMain = SceneManager.GetActiveScene() != SceneManager.GetSceneByName("MainLevel");
            if (!outsideMain)
            {
                // Records the target slot on DoorMasterControl before the camera move.
                DoorMasterControl._DMC.tempTab = (int)cursorSelection;
                
                Play((int)cursorSelection);
                menuState = MenuStates.FlyToTarget;
                // Both points get z = -30 so the distance is measured in the plane; beyond 6 units
                // the camera zooms to the archway, otherwise it scrolls.
                Vector3 _aL = archways[(int)cursorSelection].position;
                _aL.z = -30;
                Vector3 _playerPos = PlayerInputs._PI.transform.position;
                _playerPos.z = -30;
                if (Vector3.Distance(_playerPos, _aL) > 6f)
                    DoorMasterControl._DMC.ZoomToArchway(PlayerInputs._PI.transform, archways[(int)cursorSelection]);
                else
                    DoorMasterControl._DMC.ScrollToArchway(PlayerInputs._PI.transform, archways[(int)cursorSelection]);
                // Fades the menu graphics out over 0.75 s. The state stays FlyToTarget, in which
                // FixedUpdate reads no input, until FadeBackInventory resets it.
                UnFadeOut();
            }

        }
    }

    /// <summary>
    /// Waits half of t, disables the first camera found, hides the player sprite and starts the
    /// main fade, then waits the other half. It then moves from EnterCanvas's transform to the
    /// selected arch, zooming beyond 6 units and scrolling otherwise; that distance uses
    /// FadeCanvas's position, taken before the second wait.
    /// </summary>
    IEnumerator InShackLocate(float t)
    {
        float tmax = t;
        t /= 2;
        while(t > 0)
        {
            t -= Time.deltaTime;
            yield return new WaitForFixedUpdate();
        }
        FindObjectOfType<Camera>().enabled = false;

        Vector3 _aL = archways[(int)cursorSelection].position;
        _aL.z = -30;
        Vector3 _fadeCanvaspos = FadeCanvas._FC.transform.position;
        _fadeCanvaspos.z = -30;
        PlayerInputs._PI.GetComponent<SpriteRenderer>().enabled = false;
        FadeCanvas._FC.FadeOutFromMain();

        t = tmax / 2f;
        while (t > 0)
        {
            t -= Time.deltaTime;
            yield return new WaitForFixedUpdate();
        }

        if(Vector3.Distance(_fadeCanvaspos, _aL) > 6)
            DoorMasterControl._DMC.ZoomToArchway(EnterCanvas._EC.transform, archways[(int)cursorSelection]);
        else
            DoorMasterControl._DMC.ScrollToArchway(EnterCanvas._EC.transform, archways[(int)cursorSelection]);

    }

    public bool IsInShack()
    {
        return transportedFromScene;
    }

    /// <summary>
    /// Undoes the shack transport: shows the player sprite again, makes tempScene active,
    /// re-enables the first camera found and leaves tablet mode.
    /// </summary>
    public void BackToShack()
    {
        PlayerInputs._PI.GetComponent<SpriteRenderer>().enabled = true;
        SceneManager.SetActiveScene(tempScene);
        FindObjectOfType<Camera>().enabled = true;
        transportedFromScene = false;
        PlayerAnimationController._pac.SetTabletMode(false);
    }

    /// <summary>
    /// Fades only the alpha of the menu graphics, tablet icons and arch markers; the objects stay
    /// active until FadeBackInventory switches the pieces off.
    /// </summary>
    private void UnFadeOut()
    {
        foreach (GameObject g in pieces)
        {
            g.GetComponent<Graphic>().CrossFadeAlpha(0, 0.75f, false);
        }
        foreach (Image i in tabletLightups)
        {
            i.CrossFadeAlpha(0, 0.75f, false);
        }
        foreach (Image i in ArchFoundLightUp)
        {
            i.CrossFadeAlpha(0, 0.75f, false);
        }
    }

    /// <summary>
    /// Ends a flight by closing the menu without a fade. Unlike CloseInventory it leaves the player
    /// state unchanged, so YInput only runs again once something else sets the player to Normal.
    /// </summary>
    public void FadeBackInventory()
    {
        menuState = MenuStates.MenuDeactivated;
        SnapShotManager._snap.Revert();
        foreach(GameObject g in pieces)
            g.SetActive(false);
        rbPhysics._rb.SetMenuInactive();
        PlayerAnimationController._pac.SetTabletMode(false);
    }

    //Only move through viable locations
    private bool CheckViablityOfSelection(Directions d)
    {
        // Returns true if any slot is unlocked in the row the move lands in: the current row for
        // Left and Right, and the other row for Up; Down always yields false. Example: with the
        // cursor at 1 and only slot 4 allowed, Left gives false and Up gives true.
        switch (d)
        {
            case Directions.Left:
                {
                    //All above locks - if true = their are archways to move to
                    if ((int)cursorSelection >= 0 && (int)cursorSelection <= 2)
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            if (CursorAllowed[i])
                                return true;
                        }
                    }
                    //All below locks - if true = their are archways to move to
                    else if ((int)cursorSelection >= 3 && (int)cursorSelection <= 5)
                    {
                        for (int i = 3; i < 6; i++)
                        {
                            if (CursorAllowed[i])
                                return true;
                        }
                    }
                    break;
                }
            case Directions.Right:
                {
                    //All above locks - if true = their are archways to move to
                    if ((int)cursorSelection >= 0 && (int)cursorSelection <= 2)
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            if (CursorAllowed[i])
                                return true;
                        }
                    }
                    //All below locks - if true = their are archways to move to
                    else if ((int)cursorSelection >= 3 && (int)cursorSelection <= 5)
                    {
                        for (int i = 3; i < 6; i++)
                        {
                            if (CursorAllowed[i])
                                return true;
                        }
                    }
                    break;
                }
            case Directions.Up:
                {
                    //All above locks - if true = their are archways to move to
                    if ((int)cursorSelection >= 0 && (int)cursorSelection <= 2)
                    {
                        for (int i = 3; i < 6; i++)
                        {
                            if (CursorAllowed[i])
                                return true;
                        }
                    }
                    //All below locks - if true = their are archways to move to
                    else if ((int)cursorSelection >= 3 && (int)cursorSelection <= 5)
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            if (CursorAllowed[i])
                                return true;
                        }
                    }
                    break;
                }
            case Directions.Down:
                {
                    break;
                }
        }
        return false;
    }

    //Alter menu such as Locks
    private void Left()
    {
        // Steps left with wrap-around inside the current row, skipping locked slots, and ends
        // where it started if the current slot is the only unlocked one in its row. Example: at 0
        // with slots 0 and 2 allowed, 0 - 1 wraps to 2, which is allowed.
        int newTarget = (int)cursorSelection;
        if (newTarget >= 0 && newTarget <= 2)
        {
            newTarget--;
            if (newTarget < 0)
                newTarget = 2;
            while (!CursorAllowed[newTarget])
            {
                newTarget--;
                if (newTarget < 0)
                    newTarget = 2;
            }
        }
        else if (newTarget > 2)
        {
            newTarget--;
            if (newTarget < 3)
                newTarget = 5;
            while (!CursorAllowed[newTarget])
            {
                newTarget--;
                if (newTarget < 3)
                    newTarget = 5;
            }
        }

        cursorSelection = (CursorStates)(newTarget);
        UpdateCursorSelection();
    }

    /// <summary>
    /// Mirror of Left: steps right and wraps 2 to 0 or 5 to 3. Example: at 3 with only slots 3 and
    /// 4 allowed, the cursor moves to 4.
    /// </summary>
    private void Right()
    {
        int newTarget = (int)cursorSelection;
        if (newTarget >= 0 && newTarget <= 2)
        {
            newTarget++;
            if (newTarget > 2)
                newTarget = 0;
            while (!CursorAllowed[newTarget])
            {
                newTarget++;
                if (newTarget > 2)
                    newTarget = 0;
            }
        }
        else if (newTarget > 2)
        {
            newTarget++;
            if (newTarget > 5)
                newTarget = 3;
            while (!CursorAllowed[newTarget])
            {
                newTarget++;
                if (newTarget > 5)
                    newTarget = 3;
            }
        }
        cursorSelection = (CursorStates)(newTarget);
        UpdateCursorSelection();
    }

    /// <summary>
    /// Switches rows. From the top row it lands on the slot below and searches rightwards, wrapping
    /// 5 to 3; from the bottom row it lands on the slot above and searches leftwards, wrapping 0 to
    /// 2. Example: at 1 with only slot 5 allowed, slot 4 is locked, so the cursor moves to 5.
    /// </summary>
    private void Up()
    {
        int newTarget = (int)cursorSelection;
        if (newTarget >= 0 && newTarget <= 2)
        {
            newTarget += 3;
            if (newTarget > 5)
                newTarget = 3;
            while (!CursorAllowed[newTarget])
            {
                newTarget++;
                if (newTarget > 5)
                    newTarget = 3;
            }
        }
        else if (newTarget > 2)
        {
            newTarget -= 3;
            if (newTarget > 2)
                newTarget = 0;
            while (!CursorAllowed[newTarget])
            {
                newTarget--;
                if (newTarget < 0)
                    newTarget = 2;
            }
        }

        cursorSelection = (CursorStates)(newTarget);
        UpdateCursorSelection();
    }

    /// <summary>
    /// Input is polled only in MenuJustActivated and MenuActive; MenuFoundNew and FlyToTarget
    /// ignore input, and while the menu is deactivated Y can open it only when the player is in
    /// Normal state.
    /// </summary>
    void FixedUpdate()
    {
        switch (menuState)
        {
            case MenuStates.MenuFoundNew:
                {
                    break;
                }

            case MenuStates.MenuJustActivated:
                {
                    InputMaster();
                    break;
                }
            case MenuStates.MenuActive:
                {
                    InputMaster();
                    break;
                }

            case MenuStates.MenuDeactivated:
                {
                    if (PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal)
                        YInput();
                    break;
                }
            case MenuStates.FlyToTarget:
                {
                    break;
                }
            default:
                break;
        }


    }
}
