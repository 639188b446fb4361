/*
 * Makes a tablet collectible in the world. On Awake it checks the manager's held flag and hides a
 * tablet that is already held, otherwise it starts its audio. When the player touches it in Normal
 * state, it hides itself, adds the tablet to the inventory (which saves) and updates the menu icon
 * and cursor.
 */
using UnityEngine;

public class TabletPickup : MonoBehaviour
{
    [SerializeField]
    private TabletManager.TabletType type;

    private AudioSource myaudio;

    private void OnTriggerEnter2D(Collider2D c)
    {
        if (c.tag == "Player")
        {
            if (PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal)
                Pickup();
        }
    }

    private void Pickup()
    {
        QuickDissapear();
        TabletManager._tm.AddToInventory(type);        
        CanvasInventory._CVI.FoundTablet(type);

    }

    /// <summary>
    /// Disabling the collider stops further triggers, so a tablet can only be picked up once; the
    /// object itself stays in the scene.
    /// </summary>
    private void QuickDissapear()
    {
        myaudio.Stop();
        GetComponent<CircleCollider2D>().enabled = false;
        GetComponent<MeshRenderer>().enabled = false;
    }

    /// <summary>
    /// Reads TabletManager._tm during Awake, so the manager must already be set and hold the loaded
    /// flags.
    /// </summary>
    private void Awake()
    {
        myaudio = GetComponent<AudioSource>();
        if (CheckItem())
        {
            QuickDissapear();
        }
        else if (!CheckItem())
        {
            myaudio.Play();
        }
    }

    /// <summary>
    /// Maps each tablet type to its held flag; any value outside the six types counts as not held.
    /// </summary>
    private bool CheckItem()
    {
        switch(type)
        {
            case TabletManager.TabletType.One:
                return TabletManager._tm.tabletsByPos[0];
            case TabletManager.TabletType.Two:
                return TabletManager._tm.tabletsByPos[1];
            case TabletManager.TabletType.Three:
                return TabletManager._tm.tabletsByPos[2];
            case TabletManager.TabletType.Four:
                return TabletManager._tm.tabletsByPos[3];
            case TabletManager.TabletType.Five:
                return TabletManager._tm.tabletsByPos[4];
            case TabletManager.TabletType.Six:
                return TabletManager._tm.tabletsByPos[5];
            default:
                return false;
        }
    }
}
