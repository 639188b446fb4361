/*
 * Tests SaveLoad's static state and its files: a round trip through the save file, CheckLoadFile
 * rejecting missing, corrupt or foreign files, the end-game file merging people met across runs,
 * the Steam count over repeated loads, and a whole level restored from a save. File paths come
 * from SaveLoad's private static name fields, so the helpers read and write the files SaveLoad
 * uses. Each load here starts the same way: set dataLoadRequest, add a SaveLoad object, run a
 * frame.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;
using static SceneKit;

/// <summary>The save files, and a game continued from one.</summary>
public class SaveTests : GameTest
{
    [Serializable]
    class Intruder { }

    static string SaveFile => DataFile("fileName");
    internal static string EndFile => DataFile("endGameFileName");

    /// <summary>The path of one of SaveLoad's files, from its own field.</summary>
    static string DataFile(string field) =>
        Application.persistentDataPath + typeof(SaveLoad).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

    /// <summary>
    /// Replaces the save file with any serializable object, to give CheckLoadFile files it should
    /// reject.
    /// </summary>
    static void WriteSave(object data)
    {
        using (FileStream f = File.Create(SaveFile))
            new BinaryFormatter().Serialize(f, data);
    }

    /// <summary>
    /// Reads the end-game file and takes the public NPCsVisted field from whatever type it
    /// deserializes to.
    /// </summary>
    static bool[] PeopleMetOnFile()
    {
        using (FileStream f = File.OpenRead(EndFile))
        {
            object data = new BinaryFormatter().Deserialize(f);
            return (bool[])data.GetType().GetField("NPCsVisted").GetValue(data);
        }
    }

    [Fact]
    public void ASaveRoundTripsThroughTheFileAndResetClearsIt()
    {
        Host.SetScenes("MainLevel");
        SnapShots(out _);
        GameObject player = Make("Player", new Vector3(4, 5, 6));
        Sounds(Add<PlayerInfo>(player), 3);
        Host.Frame();
        // Underwater is set before saving so the load can be seen to bring it back.
        SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.Underwater, 0);
        SaveLoad.UpdatePlayerPos();
        SaveLoad.SaveLiftPosition(3, LiftController.liftStates.idleUp);
        SaveLoad.BuddaStatues[1] = true;
        SaveLoad.MainDoorOpen = true;
        SaveLoad.SaveTablets(new[] { true, true, false, false, false, true }, new[] { true, false, false, false, false, false }, new[] { false, true, false, false, false, false });
        SaveLoad.SaveVACLift(2);

        SaveLoad.RESET();
        // RESET clears the values in memory and the snapshot goes back to Default, so each check
        // after the load shows a value read from the file.
        SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.Default, 0);
        Assert.False(SaveLoad.TabletsHeld[0] || SaveLoad.MainDoorOpen || SaveLoad.LoadVacLifts(2) || SaveLoad.BuddaStatues[1]);
        Assert.Equal(LiftController.liftStates.DEFAULT, SaveLoad.LoadLiftState(3));
        Assert.Equal(Vector3.zero, SaveLoad.GetPlayerPosition());

        // With the request set, the new SaveLoad object loads on the next frame, which sets
        // dataLoaded and clears the request.
        SaveLoad.dataLoadRequest = true;
        Add<SaveLoad>(Make("SaveLoad"));
        Host.Frame();
        Assert.True(SaveLoad.dataLoaded);
        Assert.False(SaveLoad.dataLoadRequest);
        Assert.Equal(new[] { true, true, false, false, false, true }, SaveLoad.TabletsHeld);
        Assert.Equal(new[] { true, false, false, false, false, false }, SaveLoad.TabletsPlaced);
        Assert.Equal(new[] { false, true, false, false, false, false }, SaveLoad.ArchwatsDiscovered);
        Assert.Equal(LiftController.liftStates.idleUp, SaveLoad.LoadLiftState(3));
        Assert.True(SaveLoad.LoadVacLifts(2));
        // An index of -1 gives false rather than throwing.
        Assert.False(SaveLoad.LoadVacLifts(-1));
        Assert.True(SaveLoad.BuddaStatues[1]);
        Assert.True(SaveLoad.MainDoorOpen);
        Assert.Equal(new Vector3(4, 5, 6), SaveLoad.GetPlayerPosition());
        Assert.Equal(SnapShotManager.SnapShotNames.Underwater, SnapShotManager._snap.GetSnapShot());
    }

    [Fact]
    public void CheckLoadFileIsFalseWithNoFileACorruptOneOrAnotherType()
    {
        Assert.False(SaveLoad.CheckLoadFile());
        SaveLoad.SaveToDisk();
        // A file written by SaveToDisk passes; plain text and an Intruder file both fail.
        Assert.True(SaveLoad.CheckLoadFile());
        File.WriteAllText(SaveFile, "not a save");
        Assert.False(SaveLoad.CheckLoadFile());
        WriteSave(new Intruder());
        Assert.False(SaveLoad.CheckLoadFile());
    }

    [Fact]
    public void SaveEndGameMergesPeopleMetAcrossRunsAfterAReset()
    {
        // Each SaveEndGame merges into the file: index 2 from the first run and 14 from the second
        // survive a third run with nothing set, and they are the only two true. RESET leaves a
        // 15-slot array.
        SaveLoad.NPCVisted[2] = true;
        SaveLoad.SaveEndGame();
        SaveLoad.RESET();
        Assert.Equal(15, SaveLoad.NPCVisted.Length);
        SaveLoad.NPCVisted[14] = true;
        SaveLoad.SaveEndGame();
        SaveLoad.RESET();
        SaveLoad.SaveEndGame();
        bool[] met = PeopleMetOnFile();
        Assert.Equal(15, met.Length);
        Assert.True(met[2] && met[14]);
        Assert.Equal(2, Array.FindAll(met, m => m).Length);

        // A file written after the old reset, which made 16 slots, is merged over the first 15.
        File.Delete(EndFile);
        SaveLoad.NPCVisted = new bool[16];
        SaveLoad.SaveEndGame();
        SaveLoad.RESET();
        SaveLoad.NPCVisted[3] = true;
        SaveLoad.SaveEndGame();
        Assert.True(PeopleMetOnFile()[3]);
    }

    [Fact]
    public void LoadingTwiceWithSteamCountsPeopleMetAfresh()
    {
        // With a SteamManager present, two people met and two loads in a row give a count of 2,
        // not 4: each load counts afresh.
        Add<SteamManager>(Make("SteamManager"));
        SnapShots(out _);
        SaveLoad.NPCVisted[0] = SaveLoad.NPCVisted[1] = true;
        SaveLoad.SaveToDisk();
        for (int i = 0; i < 2; i++)
        {
            SaveLoad.dataLoadRequest = true;
            Add<SaveLoad>(Make("SaveLoad"));
            Host.Frame();
        }
        Assert.Equal(2, typeof(SaveLoad).GetField("maxNPCSpoken", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null));
    }

    [Fact]
    public void AContinuedGameRestoresTabletsArchesLiftsStatueDoorAndPosition()
    {
        SaveLoad.TabletsHeld = new[] { true, true, true, false, false, false };
        SaveLoad.TabletsPlaced = new[] { true, false, false, false, false, false };
        SaveLoad.ArchwatsDiscovered = new[] { true, true, false, false, false, false };
        SaveLoad.BuddaStatues[0] = true;
        SaveLoad.MainDoorOpen = true;
        SaveLoad.SaveLiftPosition(0, LiftController.liftStates.idleUp);
        SaveLoad.playerPosition = new Vector3(5, 1, 0);
        SaveLoad.SaveVACLift(4);
        // RESET clears memory, so what the scene shows below comes from the load the request sets
        // off.
        SaveLoad.RESET();
        SaveLoad.dataLoadRequest = true;

        // Level, lift, vacuum lift and held tablet are all built before the first frame, the frame
        // in which the pending load runs.
        Level l = Level.Build();
        Lift lift = Lift.Build(l, liftNumber: 0);
        Vac vac = Vac.Build(l, liftNumber: 4);
        TabletPickup held = TabletTests.Pickup(TabletManager.TabletType.Two);
        Host.Frame();

        Assert.Equal(new[] { true, true, true, false, false, false }, l.Tablets.tabletsByPos);
        // Only arch 0 shows its placed tablet and a white tablet light; arch 1's light stays dim.
        Assert.True(l.Placed[0].activeSelf);
        Assert.False(l.Placed[1].activeSelf);
        Assert.Equal(Color.white, l.TabletLights[0].color);
        Assert.Equal(new Color(54 / 255f, 54 / 255f, 52 / 255f), l.TabletLights[1].color);
        // Auras hide for the discovered arches 0 and 1 and show for arch 2; teleport is allowed to
        // arch 1 but not to arch 2.
        Assert.False(l.Auras[0].gameObject.activeSelf || l.Auras[1].gameObject.activeSelf);
        Assert.True(l.Auras[2].gameObject.activeSelf);
        Assert.True(l.Inventory.IsTeleportAllowed(1));
        Assert.False(l.Inventory.IsTeleportAllowed(2));
        // Only door tablet 0 turns white, matching the one placed tablet.
        Assert.Equal(Color.white, l.DoorTablets[0].color);
        Assert.Equal(Color.black, l.DoorTablets[1].color);
        // Lift 0 comes back at its top stop, with the gates where a finished ride leaves them.
        Assert.Equal(LiftController.liftStates.idleUp, lift.Controller.GetState());
        Near(lift.Top, lift.Cage.transform.position);
        Near(new Vector3(29, 5.321f), lift.TopGate.transform.position);
        Near(new Vector3(29, 0), lift.BottomGate.transform.position);
        // The held tablet Two is hidden and silent.
        Assert.False(held.GetComponent<MeshRenderer>().enabled);
        Assert.False(held.GetComponent<AudioSource>().isPlaying);
        // Vacuum lift 4 is ON from its save, and so is statue 0's lift, whose statue is marked in
        // BuddaStatues.
        Assert.Equal(VacLift.VacuumStatus.ON, vac.Lift.GetVacuumState());
        Assert.Equal(VacLift.VacuumStatus.ON, l.StatueLift.GetVacuumState());
        Assert.Equal(Color.white, l.PowerLines[0].color);
        Assert.Equal(new Color(1, 1, 1, 0), l.PowerLines[1].color);
        Assert.False(l.ClosedDoor.activeSelf);
        // Player and camera both start at the saved (5, 1).
        Near(new Vector3(5, 1), l.PlayerPos);
        Near(new Vector3(5, 1), l.Cam.transform.position);
    }
}
