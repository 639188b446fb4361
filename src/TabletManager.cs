/*
 * Keeps three six-slot flag arrays indexed by TabletType: tablets held, tablets placed, and arches
 * discovered. Every change saves all three through SaveLoad.SaveTablets. When a save is loaded,
 * Awake takes the held flags early and Start replays the full state into CanvasInventory, the
 * auras, the locks and the statues.
 */
using UnityEngine;

public class TabletManager : SoundBase
{
    /// <summary>
    /// Set by the first TabletManager to wake; later instances leave it in place.
    /// </summary>
    public static TabletManager _tm;

    public enum TabletType
    {
        One,
        Two,
        Three,
        Four,
        Five,
        Six,
    }

    /// <summary>
    /// One flag per tablet: placed in its arch.
    /// </summary>
    [HideInInspector]
    public bool[] tabletsInPlace = new bool[6] { false, false, false, false, false, false };
    /// <summary>
    /// One flag per tablet: picked up.
    /// </summary>
    [HideInInspector]
    public bool[] tabletsByPos = new bool[6] { false, false, false, false, false, false };
    [HideInInspector]
    public bool[] archDiscoveredByPos = new bool[6] { false, false, false, false, false, false }; //For each Ordered archway, check if the arch is Uncovered

    [SerializeField]
    private GameObject Canvas;
    /// <summary>
    /// On load, each lock receives every placed tablet, and lock i plays its place sound for tablet
    /// i.
    /// </summary>
    [SerializeField]
    private ArchLock[] aLock;
    /// <summary>
    /// LoadFromSave reads six entries for every discovered arch.
    /// </summary>
    [SerializeField]
    private ArchAura[] aAura;

    private void Awake()
    {
        if (_tm == null)
            _tm = this;
        // A loaded game's tablets are taken here already: pickups read them in their Awake.
        if (SaveLoad.dataLoaded)
            tabletsByPos = SaveLoad.TabletsHeld;
    }

    /// <summary>
    /// Runs after the Awake calls, so CanvasInventory._CVI is already set when the menu is
    /// restored.
    /// </summary>
    void Start()
    {
        if (SaveLoad.dataLoaded)
            LoadFromSave(SaveLoad.TabletsHeld, SaveLoad.TabletsPlaced, SaveLoad.ArchwatsDiscovered);
    }

    /// <summary>
    /// Counts the held flags, giving 0 to 6.
    /// </summary>
    public int GetTotalTablets()
    {
        int totalTablets = 0;
        for(int i = 0; i < tabletsByPos.Length; i++)
        {
            if (tabletsByPos[i])
                totalTablets++;
        }
        return totalTablets;
    }

    /// <summary>
    /// Marks the tablet as held, calls Play with its index, then saves; a repeat call for a tablet
    /// already held plays and saves again.
    /// </summary>
    public void AddToInventory(TabletType t)
    {
        switch(t)
        {
            case TabletType.One:
                tabletsByPos[0] = true;
                Play(0);
                break;
            case TabletType.Two:
                tabletsByPos[1] = true;
                Play(1);
                break;
            case TabletType.Three:
                tabletsByPos[2] = true;
                Play(2);
                break;
            case TabletType.Four:
                tabletsByPos[3] = true;
                Play(3);
                break;
            case TabletType.Five:
                tabletsByPos[4] = true;
                Play(4);
                break;
            case TabletType.Six:
                tabletsByPos[5] = true;
                Play(5);                
                break;
            default:
                break;
        }
        SaveLoad.SaveTablets(tabletsByPos, tabletsInPlace, archDiscoveredByPos);
    }

    /// <summary>
    /// Restores state in three passes: discovered arches unlock menu slots and inform every aura,
    /// held tablets get the held icon, and placed tablets turn white and go to every lock. The
    /// placed pass runs after the held pass so white wins. The cursor ends on the last placed slot,
    /// or on the last discovered arch if no tablet is placed.
    /// </summary>
    private void LoadFromSave(bool[] tabPos, bool[] tabPlace, bool[] ArchDiscovered)
    {
        tabletsByPos = tabPos;
        tabletsInPlace = tabPlace;
        archDiscoveredByPos = ArchDiscovered;

        int totalPlaced = 0;
    
        //Load All Menu Info
        for (int i = 0; i < archDiscoveredByPos.Length; i++)
        {
            if (archDiscoveredByPos[i])
            {
                CanvasInventory._CVI.FoundArch((TabletType)(i));

                //Tell Auras they've been located
                for (int j = 0; j < 6; j++)
                {
                    aAura[j].LoadFromSave((TabletType)(i));
                }
            }
        }

        for (int i = 0; i < tabletsByPos.Length; i++)
        {
            if (tabletsByPos[i])
            {
                CanvasInventory._CVI.LoadTabletCollected((TabletType)i);
            }
        }
        for (int i = 0; i < tabletsInPlace.Length; i++)
        {
            if (tabletsInPlace[i])
            {
                CanvasInventory._CVI.ActivateTablet((TabletType)i);
                CanvasInventory._CVI.LoadTabletPlaced((TabletType)i);
                totalPlaced++;
            }
            for (int j = 0; j < aLock.Length; j++)
            {
                if (tabletsInPlace[i])
                {
                    aLock[j].LoadFromSavePlaceTablet((TabletType)i);
                }
            }
        }

        Play(0);

        // With all six placed every statue powers up, with exactly five placed neither branch
        // runs, and with fewer each placed arch's lock plays its place sound.
        if (totalPlaced == 6)
        {

            foreach(BuddaStatues b in DoorMasterControl._DMC.Statues)
            {
                b.PowerUpStatue();
            }
        }

        if (totalPlaced < 5)
        {
            for (int i = 0; i < tabletsInPlace.Length; i++)
            {
                if (tabletsInPlace[i])
                {
                    aLock[i].PlaceSound();
                }
            }
        }

        archDiscoveredByPos = ArchDiscovered;
    }

    /// <summary>
    /// Sets only the placed flag and saves; the held flag is left as it is.
    /// </summary>
    public void PlaceTabletInArch(TabletType t)
    {
        switch (t)
        {
            case TabletType.One:
                tabletsInPlace[0] = true;
                break;
            case TabletType.Two:
                tabletsInPlace[1] = true;
                break;
            case TabletType.Three:
                tabletsInPlace[2] = true;
                break;
            case TabletType.Four:
                tabletsInPlace[3] = true;
                break;
            case TabletType.Five:
                tabletsInPlace[4] = true;
                break;
            case TabletType.Six:
                tabletsInPlace[5] = true;
                break;
            default:
                break;
        }
        SaveLoad.SaveTablets(tabletsByPos, tabletsInPlace, archDiscoveredByPos);
    }

    /// <summary>
    /// Sets the discovered flag for the arch and saves all three arrays.
    /// </summary>
    public void DiscoverArch(TabletType t)
    {
        switch (t)
        {
            case TabletType.One:
                archDiscoveredByPos[0] = true;
                break;
            case TabletType.Two:
                archDiscoveredByPos[1] = true;
                break;
            case TabletType.Three:
                archDiscoveredByPos[2] = true;
                break;
            case TabletType.Four:
                archDiscoveredByPos[3] = true;
                break;
            case TabletType.Five:
                archDiscoveredByPos[4] = true;
                break;
            case TabletType.Six:
                archDiscoveredByPos[5] = true;
                break;
            default:
                break;
        }
        SaveLoad.SaveTablets(tabletsByPos, tabletsInPlace, archDiscoveredByPos);
    }

}
