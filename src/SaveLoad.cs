/*
 * Keeps the game's progress in static fields, so it survives scene changes, and moves it to and
 * from a binary file in Application.persistentDataPath. The progress covers tablets, archways,
 * statues, NPC visits, lift positions, the main door, the player position and the audio snapshot.
 * Helpers such as SaveTablets and SaveVACLift update this state and then call SaveToDisk. Loading
 * happens in Awake, only when dataLoadRequest was set before the scene loaded, and every read goes
 * through SaveDataBinder. A second end-game file keeps NPC flags merged across finished games, and
 * RESET returns the static state to a new game.
 */
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class SaveLoad : MonoBehaviour
{
    public static bool MainDoorOpen;
    /// <summary>
    /// Set true before a scene containing this component loads to make Awake read the save file;
    /// LoadFromDisk clears it again.
    /// </summary>
    public static bool dataLoadRequest = false;
    /// <summary>
    /// True once LoadFromDisk has found the save file; RESET clears it.
    /// </summary>
    public static bool dataLoaded = false;
    //has a player collected the tablet, for returning to that state when a new game is created
    public static bool[] TabletsHeld = new bool[6];
    public static bool[] TabletsPlaced = new bool[6];
    public static bool[] ArchwatsDiscovered = new bool[6];
    public static bool[] BuddaStatues = new bool[3];
    public static bool[] NPCVisted = new bool[15];
    static int maxTablets = 0;
    static int maxNPCSpoken = 0;
    static bool[] vacLifts = new bool[6];
    /// <summary>
    /// Indexed by the liftNumber given to SaveLiftPosition and LoadLiftState; DEFAULT means no idle
    /// position is stored for that lift.
    /// </summary>
    static MandagonData.LiftPos[] lifts = new MandagonData.LiftPos[14];
    /// <summary>
    /// Snapshot captured by UpdatePlayerPos and written as SavedShot; the cast in SaveToDisk relies
    /// on both SnapShotNames enums listing the same names in the same order.
    /// </summary>
    private static SnapShotManager.SnapShotNames tempSnap;
    //for the intro information when loading to the main portion
    static int sceneForLoads = -1;
    public static Vector3 playerPosition;
    /// <summary>
    /// Names start with a slash because they are appended straight to
    /// Application.persistentDataPath.
    /// </summary>
    static string fileName = "/Mandagon.DAT";
    static string endGameFileName = "/Mandagon.END";

    void Awake()
    {
        // Static state persists across scenes, so the file is read only when a caller has asked
        // for it.
        if (dataLoadRequest) {
            LoadFromDisk();
        }
    }

    //used to check stats!
    public static void NPCCheck()
    {
        // Recounted from zero on each call so that repeated checks do not accumulate.
        maxNPCSpoken = 0;
        for (int i = 0; i < NPCVisted.Length; i++) {
            if (NPCVisted[i]) {
                maxNPCSpoken++;
            }
        }
        // Fires only when all 15 flags are set.
        if (maxNPCSpoken == 15 && SteamManager.Initialized) {
            SteamAchivements._SA.AddAchievement(SteamAchivements.achivements.Wisdom);
        }
    }
    public static void RESET()
    {
        // Fresh arrays replace the old ones rather than clearing them, so arrays handed in earlier
        // through SaveTablets are left untouched.
        tempSnap = SnapShotManager.SnapShotNames.Default;
        dataLoadRequest = false;
        dataLoaded = false;
        TabletsHeld = new bool[6];
        TabletsPlaced = new bool[6];
        ArchwatsDiscovered = new bool[6];
        BuddaStatues = new bool[3];
        MainDoorOpen = false;
        // 15 long, as the field initializer and SaveEndGame use.
        NPCVisted = new bool[15];
        vacLifts = new bool[6];
        lifts = new MandagonData.LiftPos[14];
        sceneForLoads = -1;
        playerPosition = Vector3.zero;
        maxTablets = 0;
        maxNPCSpoken = 0;
    }

    public static void SaveLiftPosition(int liftNumber, LiftController.liftStates lp)
    {
        // Only the two idle states are stored; a lift saved while in any other state keeps its
        // last stored position.
        switch (lp) {
            case LiftController.liftStates.idleUp:
                lifts[liftNumber] = MandagonData.LiftPos.TOP;
                break;
            case LiftController.liftStates.idleDown:
                lifts[liftNumber] = MandagonData.LiftPos.BOTTOM;
                break;
            default:
                //do nothing
                break;
        }
    }
    public static void UpdatePlayerPos()
    {
        if (sceneForLoads == -1) {
            sceneForLoads = SceneManager.GetSceneByName("MainLevel").buildIndex;
        }
        // Position and snapshot are captured only while MainLevel is the active scene, so saves
        // made elsewhere keep the last main-level values.
        if (SceneManager.GetActiveScene().buildIndex == sceneForLoads) {
            playerPosition = PlayerInfo._PI.transform.position;
            tempSnap = SnapShotManager._snap.GetSnapShot();
        }
    }
    public static void SaveVACLift(int liftno)
    {
        // liftno must be in 0..5, the length of vacLifts; the change is written to disk at once.
        vacLifts[liftno] = true;
        SaveToDisk();
    }
    public static void SaveTablets( bool [] tabH, bool [] tabP,  bool[] arch)
    {
        maxTablets = 0;
        for (int i = 0; i < tabH.Length; i++) {
            if (tabH[i]) {
                maxTablets++;
            }
        }
        // AddAchievement does its own SteamManager.Initialized check, so only the instance is
        // tested here.
        if(SteamAchivements._SA != null && maxTablets == 6) {
            SteamAchivements._SA.AddAchievement(SteamAchivements.achivements.Tablets);
        }
        // The arrays are kept by reference, not copied, so later changes the caller makes to them
        // show up in the next save.
        TabletsPlaced = tabP;
        TabletsHeld = tabH;
        ArchwatsDiscovered = arch;
        SaveToDisk();
    }

    public static void SaveToDisk()
    {
        BinaryFormatter bf = new BinaryFormatter();
        // File.Create replaces any existing save; every static field is packed into one
        // MandagonData and serialized in a single call.
        FileStream stream = File.Create(Application.persistentDataPath + fileName);
        MandagonData md = new MandagonData();
        md.vacLifts =vacLifts;
        md.lifts =lifts;
        md.ArchwatsDiscovered =ArchwatsDiscovered;
        md.TabletsHeld = TabletsHeld;
        md.TabletsPlaced = TabletsPlaced;
        md.NPCsVisted = NPCVisted;
        md.BuddaStatues = BuddaStatues;
        md.MainDoorOpen = MainDoorOpen;
        md.SavedShot =(MandagonData.SnapShotNames) (tempSnap);
        md.playerPosition = playerPosition.GetXYZ();
        bf.Serialize(stream, md);
        stream.Close();
    }
    public static void DeleteGame()
    {
        if (File.Exists(Application.persistentDataPath + fileName)) {
            File.Delete(Application.persistentDataPath + fileName);
        }
    }
    public static Vector3 GetPlayerPosition()
    {
        return playerPosition;
    }

    public static void SaveEndGame()
    {
        // Starts all false and is filled by OR-ing the file's flags with the live ones; for
        // example, file [T,F,F] and live [F,T,F] give [T,T,F].
        bool [] savedNPC = new bool[15];
        if (File.Exists(Application.persistentDataPath + endGameFileName)) {
            bool[] fileSavedNPC;
            BinaryFormatter bf = new BinaryFormatter();
            // The binder rejects any type outside its list before the data is turned into objects.
            bf.Binder = new SaveDataBinder();
            using FileStream file = File.Open(Application.persistentDataPath + endGameFileName, FileMode.Open);
            EndGameData eg = (EndGameData)bf.Deserialize(file);
            fileSavedNPC = eg.NPCsVisted;
            file.Close();

            // Only the slots both hold are merged: a file from a game that ended after the old
            // reset holds 16.
            for (int i = 0; i < fileSavedNPC.Length && i < savedNPC.Length; i++) {
                if (fileSavedNPC[i] || NPCVisted[i]) {
                    savedNPC[i] = true;
                }
            }
        } else {
            // With no earlier file, the live array itself is written.
            savedNPC = NPCVisted;
        }

    BinaryFormatter writer = new BinaryFormatter();
    // The merged flags overwrite the old end-game file.
    FileStream endFile = File.Create(Application.persistentDataPath + endGameFileName);
    EndGameData endData = new EndGameData();
    endData.NPCsVisted = savedNPC;
    writer.Serialize(endFile, endData);
    endFile.Close();
    }

    void LoadFromDisk()
    {
        // Cleared first, so a later Awake will not try again even when the file is missing.
        dataLoadRequest = false;
        if (File.Exists(Application.persistentDataPath + fileName)) {
            dataLoaded = true;
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new SaveDataBinder();
            using FileStream file = File.Open(Application.persistentDataPath + fileName, FileMode.Open);
            // Throws if the file names a type outside SaveDataBinder's list; CheckLoadFile tests
            // for this without changing any state.
            MandagonData md = (MandagonData) bf.Deserialize(file);
            vacLifts = md.vacLifts;
            lifts = md.lifts;
            TabletsHeld = md.TabletsHeld;
            TabletsPlaced = md.TabletsPlaced;
            ArchwatsDiscovered = md.ArchwatsDiscovered;
            BuddaStatues = md.BuddaStatues;
            MainDoorOpen = md.MainDoorOpen;
            // Switches the mixer to the saved snapshot with zero transition time, so
            // SnapShotManager._snap must already be set.
            SnapShotManager._snap.Trans((SnapShotManager.SnapShotNames) (md.SavedShot),0);
            playerPosition = playerPosition.GetVector3( md.playerPosition);
            NPCVisted = md.NPCsVisted;
            file.Close();
            if (SteamManager.Initialized) {
                maxTablets = 0;
                for (int i = 0; i < TabletsHeld.Length; i++) {
                    if (TabletsHeld[i]) {
                        maxTablets++;
                    }
                }
                maxNPCSpoken = 0;
                for (int i = 0; i < NPCVisted.Length; i++) {
                    if (NPCVisted[i]) {
                        maxNPCSpoken++;
                    }
                }
            }
            
        }
        
    }
    /// <summary>
    /// True only when the save file both exists and deserializes fully through the binder; any
    /// exception, whether a rejected type or a read error, gives false.
    /// </summary>
    public static bool CheckLoadFile()
    {
        
            if (File.Exists(Application.persistentDataPath + fileName)) {
            try {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Binder = new SaveDataBinder();
                using (FileStream file = File.Open(Application.persistentDataPath + fileName, FileMode.Open)) {
                    MandagonData md = (MandagonData)bf.Deserialize(file);
                }
                return true;
            } catch {
                return false;
            }
            }
       
        
        return false;//file doesnt exist
    }
    public static bool LoadVacLifts(int liftNo)
    {
        // -1 marks a lift with no vacuum entry and reads as false; any other value must be in
        // 0..5.
        if (liftNo == -1) {
            return false;
        }
        return vacLifts[liftNo];
    }
    /// <summary>
    /// Maps the stored position back to the matching idle state; DEFAULT gives liftStates.DEFAULT.
    /// </summary>
    public static LiftController.liftStates LoadLiftState(int liftNo)
    {
        LiftController.liftStates state = LiftController.liftStates.DEFAULT;
        switch (lifts[liftNo]) {
            case MandagonData.LiftPos.TOP:
                return LiftController.liftStates.idleUp;
            case MandagonData.LiftPos.BOTTOM:
                return LiftController.liftStates.idleDown;
            default:
                break;
        }
        return state;
    }
}

/// <summary>
/// Only lets the save data types through when reading save files
/// </summary>
internal class SaveDataBinder : SerializationBinder
{
    /// <summary>
    /// Full type names checked after array brackets are trimmed, so a bool[] field, named
    /// System.Boolean[], matches System.Boolean.
    /// </summary>
    static readonly string[] allowedTypes = {
        typeof(MandagonData).FullName,
        typeof(MandagonData.LiftPos).FullName,
        typeof(MandagonData.SnapShotNames).FullName,
        typeof(EndGameData).FullName,
        "System.Boolean", "System.Single", "System.Int32"
    };

    public override System.Type BindToType(string assemblyName, string typeName)
    {
        // TrimEnd removes trailing bracket characters, so MandagonData+LiftPos[] becomes
        // MandagonData+LiftPos.
        string baseName = typeName.TrimEnd('[', ']');
        if (System.Array.IndexOf(allowedTypes, baseName) >= 0) {
            // Resolves the type in the game assembly first, then falls back to Type.GetType for
            // the System types, which live in the core library.
            System.Type t = typeof(MandagonData).Assembly.GetType(typeName);
            if (t == null) {
                t = System.Type.GetType(typeName);
            }
            if (t != null) {
                return t;
            }
        }
        // A type that is unlisted or cannot be resolved stops deserialization with this exception.
        throw new SerializationException("Unexpected type in save data: " + typeName);
    }
}

/// <summary>
/// Holds one save; BinaryFormatter matches fields by name, so renaming fields or reordering the
/// enums changes how existing save files read.
/// </summary>
[System.Serializable]
class MandagonData
{
    /// <summary>
    /// Matches SnapShotManager.SnapShotNames name for name, so casting between the two keeps the
    /// same snapshot.
    /// </summary>
    public enum SnapShotNames
    {
        Big_Door_Open, Default, End_Of_Game, Inside, Inside_Reading_Text_Box, Outside, Outside_Reading_Text_Box, Paused_Inventory_Open, Placing_Tablets_Teleporting, Underwater,Outro_Level,
        Outro_Level_Deity_Talking,Outro_Level_Reading_Textbox, Intro
    }

    public bool[] vacLifts;
    public bool[] TabletsHeld;
    public bool[] TabletsPlaced;
    public bool[] ArchwatsDiscovered;
    public bool[] NPCsVisted;
    public bool[] BuddaStatues;
    public bool MainDoorOpen;

    public float[] playerPosition;
    public SnapShotNames SavedShot;

    /// <summary>
    /// DEFAULT comes first, so a newly allocated lifts array reads as having no stored positions.
    /// </summary>
    public enum LiftPos
    {
        DEFAULT, TOP, BOTTOM
    }
    public LiftPos[] lifts;
}

/// <summary>
/// Written to its own file, which DeleteGame and RESET leave in place, so NPC flags carry over
/// between finished games.
/// </summary>
[System.Serializable]
class EndGameData
{
    public bool[] NPCsVisted;
}
