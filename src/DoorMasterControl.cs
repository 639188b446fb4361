using System.Collections;
using UnityEngine;

/// <summary>
/// The big door: opened once every statue is awake, with a sprite per tablet placed. It also flies
/// the camera to an archway chosen in the inventory and puts the player there.
/// </summary>
public class DoorMasterControl : SoundBase
{
    public static DoorMasterControl _DMC;

    public BuddaStatues[] Statues;
    /// <summary>
    /// The archway chosen in the inventory before a flight.
    /// </summary>
    public int tempTab;

    [SerializeField]
    private SpriteRenderer[] doorTablets;
    [SerializeField]
    private GameObject closedDoor;
    /// <summary>
    /// One lock per tablet, in tablet order.
    /// </summary>
    [SerializeField]
    private ArchLock[] archLocks;
    [SerializeField]
    private Camera2DFollow cam;
    [SerializeField]
    private float travelTime = 2f;

    private int buddasAwake;
    private int tabletsColoured;

    WaitForFixedUpdate wfu = new WaitForFixedUpdate();

    private void Awake()
    {
        _DMC = this;
    }

    private void Start()
    {
        if (SaveLoad.MainDoorOpen)
        {
            closedDoor.SetActive(false);
        }
    }

    public void AddBudda()
    {
        buddasAwake++;
        if (buddasAwake == Statues.Length)
        {
            OpenBigDoor();
        }
        else
        {
            SaveLoad.SaveToDisk();
        }
    }

    public void LoadFromSaveAddBudda()
    {
        buddasAwake++;
    }

    public void OpenBigDoor()
    {
        SaveLoad.MainDoorOpen = true;
        SaveLoad.SaveToDisk();
        closedDoor.SetActive(false);
        SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.Big_Door_Open, 1f);
        Play(0);
        if (SteamManager.Initialized)
        {
            SteamAchivements._SA.AddAchievement(SteamAchivements.achivements.TheDoor);
        }
    }

    public void ActivatePowerLineSound()
    {
        Play(1);
    }

    public void ColourInTablet()
    {
        doorTablets[tabletsColoured].color = Color.white;
        tabletsColoured++;
    }

    /// <summary>
    /// Places the first tablet not yet in place, as its lock would.
    /// </summary>
    public void DEBUG_Tablet()
    {
        for (int i = 0; i < archLocks.Length; i++)
        {
            if (!TabletManager._tm.tabletsInPlace[i])
            {
                archLocks[i].TabletReady();
                return;
            }
        }
    }

    public void ZoomToArchway(Transform from, Transform arch)
    {
        StartCoroutine(TravelToArchway(from.position, arch, true));
    }

    public void ScrollToArchway(Transform from, Transform arch)
    {
        StartCoroutine(TravelToArchway(from.position, arch, false));
    }

    IEnumerator TravelToArchway(Vector3 start, Transform arch, bool zoom)
    {
        cam.FreeMode();
        Vector3 end = arch.position;
        start.z = cam.transform.position.z;
        end.z = start.z;
        float size = Camera.main.orthographicSize;
        float t = travelTime;
        while (t > 0)
        {
            float amount = 1 - (1 / travelTime) * t;
            cam.transform.position = Vector3.Lerp(start, end, amount);
            // A zoom doubles the view at halfway and is back by the end.
            if (zoom)
            {
                Camera.main.orthographicSize = size * (1 + Mathf.Sin(amount * Mathf.PI));
            }
            t -= Time.deltaTime;
            yield return wfu;
        }
        Camera.main.orthographicSize = size;

        Vector3 playerPos = arch.position;
        playerPos.z = PlayerInfo._PI.transform.position.z;
        PlayerInfo._PI.transform.position = playerPos;
        cam.FollowMode();
        CanvasInventory._CVI.FadeBackInventory();
        PlayerInfo._PI.SetState(PlayerInfo.playerStates.Normal);
    }
}
