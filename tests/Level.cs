/*
 * Builds the main level's scene in code so tests can play it. Build registers the scene names with
 * Host, makes the mixer snapshots and a SaveLoad object, then the player and its scripts, the
 * camera, the canvases, the map, the inventory, six archways with locks and auras, and the big
 * door with three statues. The order matters where objects refer to each other: the inventory and
 * the locks use the archway transforms made first, the tablet manager gets the locks and auras
 * once the loop has made them, and the door gets the statues last. The returned Level holds the
 * references tests read, and its Enter and Exit move the player through triggers.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// The main level as its scene holds it: the player, camera, prompts, inventory and map, six
/// archways with their locks and auras, the big door with three statues, and the door canvases.
/// </summary>
public class Level
{
    /// <summary>
    /// Passed to Host.SetScenes at the start of Build; the tests later load "Shack" by name after
    /// building a level.
    /// </summary>
    public static readonly string[] Scenes = { "MainLevel", "Shack", "Credits", "introLevel" };

    public AudioMixer Mixer;
    public GameObject Player;
    public Collider2D PlayerCol;
    public PlayerInfo Info;
    public rbPhysics Rb;
    public Animator PlayerAnim;
    public ParticleSystem Jet, Bubble;
    public Camera Cam;
    public Camera2DFollow Follow;
    public DOCanvas Prompt;
    public Image PromptImage;
    public Text PromptText;
    public CanvasInventory Inventory;
    public Image[] Cursors, TabletLights, ArchLights, MapIcons;
    public GameObject MapPanel;
    public TabletManager Tablets;
    /// <summary>
    /// Indexed by arch number 0 to 5; Build's loop fills Archways, Locks, Auras and Placed at the
    /// same index, so arch i's lock, aura and placed tablet all share i.
    /// </summary>
    public Transform[] Archways = new Transform[6];
    public ArchLock[] Locks = new ArchLock[6];
    public ArchAura[] Auras = new ArchAura[6];
    public GameObject[] Placed = new GameObject[6];
    public DoorMasterControl Door;
    public GameObject ClosedDoor;
    public SpriteRenderer[] DoorTablets;
    /// <summary>
    /// Filled together by index 0 to 2, so statue i owns glow i and power line i.
    /// </summary>
    public BuddaStatues[] Statues = new BuddaStatues[3];
    public ParticleSystem[] StatueGlows = new ParticleSystem[3];
    public SpriteRenderer[] PowerLines = new SpriteRenderer[3];
    public VacLift StatueLift;
    public Image EnterImage, FadeImage;
    public ParticleSystem Snow;
    public GameObject PausePanel;

    /// <summary>
    /// Names the images name0 up to name(n-1) in array order under parent; Images("Cursor", 6,
    /// panel) gives Cursor0 to Cursor5, one per arch index.
    /// </summary>
    static Image[] Images(string name, int n, Transform parent) =>
        Enumerable.Range(0, n).Select(i => Add<Image>(Make(name + i, default, parent))).ToArray();

    /// <summary>
    /// Lets tests compare the mixer's active snapshot by name, such as "Outside" or
    /// "Inside_Reading_Text_Box".
    /// </summary>
    public string Snapshot => Mixer.currentSnapshot.name;

    /// <summary>
    /// playerAt places the player, at the origin by default; steam adds the SteamManager and
    /// achievement objects before the snapshots and SaveLoad are made.
    /// </summary>
    public static Level Build(Vector3 playerAt = default, bool steam = false)
    {
        Host.SetScenes(Scenes);
        var l = new Level();
        if (steam)
        {
            Add<SteamManager>(Make("SteamManager"));
            Add<SteamAchivements>(Make("Achievements"));
        }
        // The mixer comes back through the out parameter and is kept so Snapshot can read it.
        SnapShots(out l.Mixer);
        Add<SaveLoad>(Make("SaveLoad"));
        l.Player = Make("Player", playerAt);
        l.Player.tag = "Player";
        // Kept because Enter and Exit pass this collider to Host as the one touching a trigger.
        l.PlayerCol = Add<BoxCollider2D>(l.Player);
        l.Info = Sounds(Add<PlayerInfo>(l.Player), 3);
        Add<PlayerInputs>(l.Player);
        l.Rb = Add<rbPhysics>(l.Player);
        l.PlayerAnim = Add<Animator>(l.Player);
        // The animation controller gets the same Animator stored in PlayerAnim, plus a new
        // SpriteRenderer on the player.
        Add<PlayerAnimationController>(l.Player, ("anim", l.PlayerAnim), ("sr", Add<SpriteRenderer>(l.Player)));
        l.Jet = Add<ParticleSystem>(Make("Jet"));
        l.Bubble = Add<ParticleSystem>(Make("Bubble"));
        // Jet and Bubble are objects of their own, not children of the player; the particle script
        // gets them with the player's transform as its target.
        Add<PlayerTotemParticles>(l.Player, ("playerTarget", l.Player.transform), ("jet", l.Jet), ("bubble", l.Bubble));
        Add<Shuffle>(Make("Shuffle"));

        GameObject cam = Make("Main Camera", new Vector3(0, 0, -30));
        // Unity's Camera.main returns the enabled camera tagged MainCamera, so scripts that reach
        // the camera that way find this one.
        cam.tag = "MainCamera";
        l.Cam = Add<Camera>(cam);
        // The bounds keep the camera's z of -30; x from -100 to 200 and y from -100 to 100 take in
        // the positions these tests use, the farthest being the big door at x = 80.
        l.Follow = Add<Camera2DFollow>(cam, ("minCamPos", new Vector3(-100, -100, -30)), ("maxCamPos", new Vector3(200, 100, -30)));

        l.PromptText = Add<Text>(Make("PromptText"));
        l.PromptImage = Add<Image>(Make("PromptImage"));
        l.Prompt = Add<DOCanvas>(Make("Prompt"), ("images", new[] { l.PromptImage }), ("enter", l.PromptText));
        // White at alpha 0, so the enter canvas shows nothing at first.
        l.EnterImage = Add<Image>(Make("EnterImage"), ("color", new Color(1, 1, 1, 0)));
        Add<EnterCanvas>(Make("EnterCanvas"), ("images", new[] { l.EnterImage }));
        l.FadeImage = Add<Image>(Make("FadeImage"), ("color", new Color(0, 0, 0, 0)));
        Add<FadeCanvas>(Make("FadeCanvas"), ("img", l.FadeImage));
        l.Snow = Add<ParticleSystem>(Make("Snow"));
        Add<SnowEffects>(Make("SnowEffects"), ("snow", l.Snow));
        l.PausePanel = Make("PausePanel");
        l.PausePanel.SetActive(false);
        Add<PauseMenu>(Make("PauseMenu"), ("panel", l.PausePanel));

        l.MapPanel = Make("Map");
        l.MapPanel.SetActive(false);
        // One icon per arch, made as children of the map panel so they are hidden while it is
        // inactive.
        l.MapIcons = Images("MapIcon", 6, l.MapPanel.transform);
        Add<MapControl>(Make("MapControl"), ("mapPanel", l.MapPanel), ("archIcons", l.MapIcons), ("highlight", Make("MapHighlight").transform));

        // Arch i stands at (10 * i, 0), so arch 0 is at the origin and arch 5 at x = 50; the lock,
        // aura and tablet positions below are offsets from these.
        for (int i = 0; i < 6; i++)
            l.Archways[i] = Make("Archway" + i, new Vector3(10 * i, 0)).transform;
        GameObject inventory = Make("Inventory");
        GameObject panel = Make("Panel", default, inventory.transform);
        Add<Image>(panel);
        // The panel starts hidden; the cursors, lights, X buttons and tablet piece are made as its
        // children.
        panel.SetActive(false);
        l.Cursors = Images("Cursor", 6, panel.transform);
        l.TabletLights = Images("TabletLight", 6, panel.transform);
        l.ArchLights = Images("ArchLight", 6, panel.transform);
        Image[] xButtons = Images("XButton", 2, panel.transform);
        xButtons[0].enabled = xButtons[1].enabled = false;
        // The inventory gets the same Archways array the locks are built around, so its arch i and
        // lock i name the same archway.
        l.Inventory = Sounds(Add<CanvasInventory>(inventory, ("cursorPos", l.Cursors), ("tabletLightups", l.TabletLights),
            ("XButtonStatus", xButtons), ("TabletPieces", new[] { Add<Image>(Make("TabletPiece", default, panel.transform)).canvasRenderer }),
            ("ArchFoundLightUp", l.ArchLights), ("archways", l.Archways), ("pieces", new[] { panel })), 6);

        // Made before the loop but given its locks and auras only after it, once both arrays are
        // full.
        l.Tablets = Sounds(Add<TabletManager>(Make("TabletManager")), 6);
        for (int i = 0; i < 6; i++)
        {
            // Offsets from arch i: moving tablet one unit left, placed tablet one up, stand one
            // right, message two up; for arch 2 at (20, 0) that is (19, 0), (20, 1), (21, 0) and
            // (20, 2). Both tablets start inactive.
            Vector3 at = l.Archways[i].position;
            GameObject moving = Make("MovingTablet" + i, at + new Vector3(-1, 0));
            moving.SetActive(false);
            l.Placed[i] = Make("PlacedTablet" + i, at + new Vector3(0, 1));
            l.Placed[i].SetActive(false);
            // The placed tablet goes in twice, as the slot transform and as the object the save
            // test expects active once its tablet is placed.
            l.Locks[i] = Sounds(Add<ArchLock>(Make("Lock" + i, at), ("tablet", i), ("standPos", Make("Stand" + i, at + new Vector3(1, 0)).transform),
                ("slotPos", l.Placed[i].transform), ("movingTablet", Add<MovingTablet>(moving)), ("placedTablet", l.Placed[i]),
                ("msgBoxPos", Make("LockMessage" + i, at + new Vector3(0, 2)).transform)), 1);
            l.Auras[i] = Add<ArchAura>(Make("Aura" + i, at), ("arch", i));
        }
        Host.Set(l.Tablets, "aLock", l.Locks);
        Host.Set(l.Tablets, "aAura", l.Auras);

        l.ClosedDoor = Make("ClosedDoor");
        // All six door tablets start black; the save test expects tablet 0's to turn white when
        // tablet 0 is placed.
        l.DoorTablets = Enumerable.Range(0, 6).Select(i => Add<SpriteRenderer>(Make("DoorTablet" + i), ("color", Color.black))).ToArray();
        // The door stands at (80, 0) and shares the lock array with the tablet manager; it also
        // gets the camera follow script.
        l.Door = Sounds(Add<DoorMasterControl>(Make("BigDoor", new Vector3(80, 0)), ("doorTablets", l.DoorTablets), ("closedDoor", l.ClosedDoor),
            ("archLocks", l.Locks), ("cam", l.Follow)), 3);
        for (int i = 0; i < 3; i++)
        {
            // Each statue gets its own vacuum lift; ??= stores only statue 0's in StatueLift,
            // since later passes find it already set.
            var vac = Add<VacLift>(Make("StatueVacLift" + i));
            l.StatueLift ??= vac;
            l.PowerLines[i] = Add<SpriteRenderer>(Make("PowerLine" + i), ("color", new Color(1, 1, 1, 0)));
            l.StatueGlows[i] = Add<ParticleSystem>(Make("Glow" + i));
            l.StatueGlows[i].SetEmission(false);
            // Statues stand at x = 70, 73 and 76; statue 0 gets statueType 0 and the other two 1,
            // and vacuumLiftNumber equals the statue's index.
            l.Statues[i] = Sounds(Add<BuddaStatues>(Make("Statue" + i, new Vector3(70 + 3 * i, 0)), ("vacLift", vac),
                ("GlowSprits", new[] { Add<SpriteRenderer>(Make("LiftLine" + i), ("color", new Color(1, 1, 1, 0))) }), ("buddaVaclift", true),
                ("vacuumLiftNumber", i), ("toDoorPowerLines", new[] { l.PowerLines[i] }), ("msgBoxPos", Make("StatueMessage" + i).transform),
                ("glowEffect", l.StatueGlows[i]), ("statueType", i == 0 ? 0 : 1)), 3);
        }
        // Assigned after the loop, once all three statues exist.
        l.Door.Statues = l.Statues;
        return l;
    }

    /// <summary>The player's collider enters obj's trigger.</summary>
    public void Enter(Component obj) => Host.Enter(obj.gameObject, PlayerCol);
    /// <summary>
    /// The player's collider leaves obj's trigger; tests call it before entering the next one.
    /// </summary>
    public void Exit(Component obj) => Host.Exit(obj.gameObject, PlayerCol);
    public Vector3 PlayerPos => Player.transform.position;
}
