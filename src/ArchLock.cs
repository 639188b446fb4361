using UnityEngine;

/// <summary>
/// The lock in an archway for one tablet: X walks the player to it, the tablet flies in, and the
/// lock places it.
/// </summary>
public class ArchLock : SoundBase
{
    [SerializeField]
    private TabletManager.TabletType tablet;
    [SerializeField]
    private Transform standPos;
    [SerializeField]
    private Transform slotPos;
    [SerializeField]
    private MovingTablet movingTablet;
    [SerializeField]
    private GameObject placedTablet;
    [SerializeField]
    private Transform msgBoxPos;

    private bool CanPlace()
    {
        return TabletManager._tm.tabletsByPos[(int)tablet] && !TabletManager._tm.tabletsInPlace[(int)tablet];
    }

    private void OnTriggerEnter2D(Collider2D c)
    {
        if (c.tag == "Player" && PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal && CanPlace())
        {
            DOCanvas._DO.FadeIn("PLACE");
            DOCanvas._DO.teleport(msgBoxPos.position);
        }
    }

    private void OnTriggerExit2D(Collider2D c)
    {
        if (c.tag == "Player" && PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal)
        {
            DOCanvas._DO.FadeOut();
        }
    }

    private void OnTriggerStay2D(Collider2D c)
    {
        if (c.tag == "Player" && PlayerInputs._PI.GetButtonXDown() && PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal && CanPlace())
        {
            DOCanvas._DO.FadeOut();
            PlayerInfo._PI.SetState(PlayerInfo.playerStates.Shuffle);
            Shuffle._shuffle.ShuffleTowards(standPos.position, this);
        }
    }

    /// <summary>
    /// The player stands at the lock: the tablet flies in and calls TabletReady on arrival.
    /// </summary>
    public void ReturnFromShuffle()
    {
        movingTablet.gameObject.SetActive(true);
        movingTablet.StartSpin(slotPos.position, this);
    }

    public void TabletReady()
    {
        placedTablet.SetActive(true);
        TabletManager._tm.PlaceTabletInArch(tablet);
        CanvasInventory._CVI.ActivateTablet(tablet);
        CanvasInventory._CVI.TabletPlaced(tablet);
        DoorMasterControl._DMC.ColourInTablet();
        PlaceSound();
        PlayerInfo._PI.SetState(PlayerInfo.playerStates.Normal);

        // The sixth tablet placed powers up every statue.
        if (System.Array.IndexOf(TabletManager._tm.tabletsInPlace, false) < 0)
        {
            foreach (BuddaStatues b in DoorMasterControl._DMC.Statues)
            {
                b.PowerUpStatue();
            }
        }
    }

    public void LoadFromSavePlaceTablet(TabletManager.TabletType t)
    {
        if (t == tablet)
        {
            placedTablet.SetActive(true);
        }
    }

    public void PlaceSound()
    {
        Play(0);
    }
}
