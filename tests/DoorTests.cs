/*
 * xUnit scenarios for doors and endings: the three statues that open the main door, a door pad
 * that loads an interior scene, the intro door under the pause menu, the deity ending with its
 * credits, and the Steam achievements set along the way. Tests built with steam: true count what
 * SteamUserStats stored. The statue test also reloads SaveLoad from its file, to show that the
 * statues and the open door persist.
 */
using System.IO;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static SceneKit;

/// <summary>Statues and the big door, doors and pause, the deity and
/// credits, and Steam achievements.</summary>
public class DoorTests : GameTest
{
    [Fact]
    public void EachPoweredStatueWakesOnceAndTheThirdOpensTheSavedDoorWithItsAchievement()
    {
        Level l = Level.Build(new Vector3(70, 0), steam: true);
        Host.Frame();
        // A statue that is not powered ignores X, and its saved flag stays false.
        l.Enter(l.Statues[1]);
        Press("X", 0.1f);
        Assert.False(SaveLoad.BuddaStatues[1]);
        l.Exit(l.Statues[1]);

        foreach (BuddaStatues b in l.Statues)
            b.PowerUpStatue();
        for (int i = 0; i < 3; i++)
        {
            // There is no save file before the first activation and there is one after, so an
            // activation writes the save.
            Assert.Equal(i > 0, SaveLoad.CheckLoadFile());
            Assert.True(l.ClosedDoor.activeSelf);
            l.Enter(l.Statues[i]);
            Assert.Equal("ACTIVATE", l.PromptText.text);
            // X plus 3.1 s at a powered statue sets its saved flag and brings its power line to
            // full alpha.
            Press("X", 3.1f);
            Assert.True(SaveLoad.BuddaStatues[i]);
            Assert.Equal(1f, l.PowerLines[i].color.a, 0.02f);
            Press("X", 0.1f);
            l.Exit(l.Statues[i]);
        }
        Assert.False(l.ClosedDoor.activeSelf);
        // The third statue opens the door, sets the achievement with exactly one store, and turns
        // the statue lift's vacuum on.
        Assert.Contains("Achivement_TheDoor", SteamUserStats.Stored);
        Assert.Equal(1, SteamUserStats.StoreCount);
        Assert.Equal(VacLift.VacuumStatus.ON, l.StatueLift.GetVacuumState());

        // Clearing the static save state and loading it through a new SaveLoad shows that the
        // statues and the door come back from the file.
        SaveLoad.RESET();
        SaveLoad.dataLoadRequest = true;
        Add<SaveLoad>(Make("SaveLoad"));
        Host.Frame();
        Assert.Equal(new[] { true, true, true }, SaveLoad.BuddaStatues);
        Assert.True(SaveLoad.MainDoorOpen);
    }

    [Fact]
    public void ADoorPadLoadsTheInteriorWithSnowOffAndUnloadsItOnTheWayOut()
    {
        Level l = Level.Build(new Vector3(60, 0));
        DoorPad pad = Sounds(Add<DoorPad>(Make("ShackDoor", new Vector3(60, 0)), ("Msgbox", Make("DoorMessage", new Vector3(60, 2)).transform), ("sceneName", "Shack")), 2);
        Host.Frame();
        l.Enter(pad);
        // After 0.6 s within reach, the enter prompt is fully opaque and sits at the message box,
        // (60, 2).
        Host.Run(0.6f);
        Assert.Equal(1f, l.EnterImage.color.a);
        Near(new Vector3(60, 2), EnterCanvas._EC.transform.position);
        // Reading the door text switches the mixer snapshot and turns both the outside flag and
        // the snow off.
        Press("X", 0.1f);
        Assert.Equal("Inside_Reading_Text_Box", l.Snapshot);
        Assert.False(SnapShotManager._snap.Outside);
        Assert.False(l.Snow.emission.enabled);
        // The next X loads Shack alongside MainLevel, which stays active; the inside state holds.
        Press("X", 0.6f);
        Assert.True(SceneManager.GetSceneByName("Shack").isLoaded);
        Assert.Equal("MainLevel", SceneManager.GetActiveScene().name);
        Assert.True(SnapShotManager._snap.Outside == false && l.Snow.emission.enabled == false);
        Host.Run(0.7f);
        // Leaving unloads Shack and restores the outside flag and the snow; 0.5 s later the fade
        // image is clear.
        Press("X", 0.8f);
        Assert.False(SceneManager.GetSceneByName("Shack").isLoaded);
        Assert.True(SnapShotManager._snap.Outside);
        Assert.True(l.Snow.emission.enabled);
        Host.Run(0.5f);
        Assert.Equal(0f, l.FadeImage.color.a);
    }

    [Fact]
    public void TheIntroDoorLoadsTheMainLevelButNotWhilePaused()
    {
        Level l = Level.Build(new Vector3(90, 0));
        Host.SetScenes("introLevel", "MainLevel");
        EnterDoorToMain door = Sounds(Add<EnterDoorToMain>(Make("IntroDoor"), ("msgPos", Make("IntroMessage").transform)), 2);
        Host.Frame();
        Press("Start");
        Assert.Equal(PauseMenu.gameStates.Paused, PauseMenu._PM.GetGameState());
        Assert.Equal(0f, Time.timeScale);
        Assert.True(l.PausePanel.activeSelf);
        l.Enter(door);
        // While paused, X at the door leaves introLevel active.
        Press("X", 1.5f);
        Assert.Equal("introLevel", SceneManager.GetActiveScene().name);
        Press("Start");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(l.PausePanel.activeSelf);
        Press("X", 1f);
        Assert.Equal("MainLevel", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheDeityEndsTheGameAndTheCreditsWipeTheSaveRemoveThePlayerAndEndOnAKey()
    {
        Level l = Level.Build(new Vector3(100, 0), steam: true);
        DeityController deity = Sounds(Add<DeityController>(Make("Deity", new Vector3(102, 0)), ("standPos", Make("DeityStand", new Vector3(101, 0)).transform)), 1);
        Host.Frame();
        l.Enter(deity);
        // Talking to the deity for 1.2 s sets its achievement, writes the end file and makes
        // Credits the active scene.
        Press("X", 1.2f);
        Assert.Contains("Achivement_Deity", SteamUserStats.Stored);
        Assert.True(File.Exists(SaveTests.EndFile));
        Assert.Equal("Credits", SceneManager.GetActiveScene().name);
        Assert.Equal("Outro_Level_Deity_Talking", l.Snapshot);

        // A tablet is marked held before the credits start, so the wipe on their first frame can
        // be seen.
        SaveLoad.TabletsHeld[0] = true;
        Animator anim = Add<Animator>(Make("CreditsAnimator"));
        CreditInputReader credits = Add<CreditInputReader>(Make("Credits"), ("anim", anim));
        Host.Frame();
        Assert.True(DOCanvas._DO == null && rbPhysics._rb == null);
        Assert.False(SaveLoad.TabletsHeld[0]);
        Assert.Equal("End_Of_Game", l.Snapshot);
        // Space is ignored until AllowInput; after it, Space ends the credits and returns the
        // mixer to Outside.
        Press("Space");
        Assert.False(anim.GetBool("CreditsOver"));
        credits.AllowInput();
        Press("Space");
        Assert.True(anim.GetBool("CreditsOver"));
        Assert.Equal("Outside", l.Snapshot);
    }

    static DeadBuddah DeadBuddha()
    {
        GameObject go = Make("DeadBuddha");
        return Add<DeadBuddah>(go, ("box", Add<BoxCollider2D>(go)));
    }

    [Fact]
    public void TheDeadBuddhaAllTabletsAndEveryoneMetAreEachSetAndStoredOnce()
    {
        Level l = Level.Build(default, steam: true);
        DeadBuddah dead = DeadBuddha();
        Host.Frame();
        l.Enter(dead);
        Assert.Contains("Achivement_SkellyBones", SteamUserStats.Stored);
        Assert.False(dead.GetComponent<BoxCollider2D>().enabled);
        for (int i = 0; i < 6; i++)
            l.Tablets.AddToInventory((TabletManager.TabletType)i);
        Assert.Contains("Achivement_Tablets", SteamUserStats.Stored);
        // Adding a tablet already held, and running the NPC check twice, must not store again: the
        // count stays at 3, one for each achievement.
        l.Tablets.AddToInventory(TabletManager.TabletType.One);
        for (int i = 0; i < 14; i++)
            SaveLoad.NPCVisted[i] = true;
        SaveLoad.NPCCheck();
        Assert.DoesNotContain("Achivement_wisdom", SteamUserStats.Stored);
        // Fourteen of the fifteen NPC flags are not enough; the fifteenth brings the wisdom
        // achievement.
        SaveLoad.NPCVisted[14] = true;
        SaveLoad.NPCCheck();
        SaveLoad.NPCCheck();
        Assert.Contains("Achivement_wisdom", SteamUserStats.Stored);
        Assert.Equal(3, SteamUserStats.StoreCount);
    }

    [Fact]
    public void WithoutSteamNoAchievementIsSet()
    {
        // Without steam: true, nothing is set or stored at all.
        Level l = Level.Build();
        DeadBuddah dead = DeadBuddha();
        Host.Frame();
        l.Enter(dead);
        for (int i = 0; i < 6; i++)
            l.Tablets.AddToInventory((TabletManager.TabletType)i);
        Assert.Empty(SteamUserStats.Stored);
        Assert.Equal(0, SteamUserStats.StoreCount);
    }
}
