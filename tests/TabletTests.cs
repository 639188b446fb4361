/*
 * Tests for tablet pickups, locks, archway auras, the inventory menu and the cheat buttons, each
 * building a fresh Level and driving it through touches, button presses and timed runs. The tests
 * rely on tablet and arch types mapping to array positions, so type Two is index 1, Three is index
 * 2, and One and Five are slots 0 and 4. Every test checks the flags on TabletManager, the
 * matching SaveLoad values and the colours of the lights, icons and door slots, then checks the
 * player state.
 */
using UnityEngine;
using Xunit;
using static SceneKit;

/// <summary>Tablets, archways, the inventory map and the cheats.</summary>
public class TabletTests : GameTest
{
    /// <summary>
    /// The dim grey a held but unplaced tablet's light is expected to take; it is compared exactly,
    /// so it must match the game's value to the bit.
    /// </summary>
    static readonly Color Dark = new Color(54 / 255f, 54 / 255f, 52 / 255f);

    /// <summary>
    /// Builds a pickup with the three components the tests inspect: a one-second mono clip at 44100
    /// Hz, a collider and a renderer, which must be off once the tablet is taken.
    /// </summary>
    internal static TabletPickup Pickup(TabletManager.TabletType type)
    {
        GameObject go = Make("Pickup" + type);
        Add<AudioSource>(go, ("clip", AudioClip.Create("hum", 44100, 1, 44100, false)));
        Add<CircleCollider2D>(go);
        Add<MeshRenderer>(go);
        return Add<TabletPickup>(go, ("type", type));
    }

    [Fact]
    public void ATouchedTabletIsHiddenHeldShownDarkAndSavedAndAHeldOneHidesOnWake()
    {
        Level l = Level.Build();
        TabletPickup pickup = Pickup(TabletManager.TabletType.Two);
        // A frame must pass before the pickup's hum is expected to be playing.
        Host.Frame();
        Assert.True(pickup.GetComponent<AudioSource>().isPlaying);
        l.Enter(pickup);
        Assert.False(pickup.GetComponent<MeshRenderer>().enabled);
        Assert.False(pickup.GetComponent<CircleCollider2D>().enabled);
        Assert.True(l.Tablets.tabletsByPos[1]);
        Assert.Equal(Dark, l.TabletLights[1].color);
        Assert.True(SaveLoad.TabletsHeld[1]);
        Assert.True(SaveLoad.CheckLoadFile());

        // A second pickup of a type already held should start hidden after its first frame.
        TabletPickup again = Pickup(TabletManager.TabletType.Two);
        Host.Frame();
        Assert.False(again.GetComponent<MeshRenderer>().enabled);
    }

    [Fact]
    public void AHeldTabletIsWalkedToItsLockFlownInPlacedSavedAndColouredOnTheDoor()
    {
        // The player starts at x 18, and the lock's place spot is expected at x 21.
        Level l = Level.Build(new Vector3(18, 0));
        l.Tablets.AddToInventory(TabletManager.TabletType.Three);
        Host.Frame();
        l.Enter(l.Locks[2]);
        Assert.Equal("PLACE", l.PromptText.text);
        Press("X");
        Assert.Equal(PlayerInfo.playerStates.Shuffle, l.Info.GetState());
        // After 3.2 seconds the player has walked to the lock but the tablet is not yet placed;
        // only after a further 5.2 seconds is it in place.
        Host.Run(3.2f);
        Near(new Vector3(21, 0), l.PlayerPos);
        Assert.False(l.Placed[2].activeSelf);
        Host.Run(5.2f);
        Assert.True(l.Placed[2].activeSelf);
        Assert.True(l.Tablets.tabletsInPlace[2]);
        Assert.True(SaveLoad.TabletsPlaced[2]);
        Assert.Equal(Color.white, l.TabletLights[2].color);
        Assert.Equal(Color.white, l.MapIcons[2].color);
        // Placing the third tablet lights door slot 0, not slot 2, so the door is expected to fill
        // its slots by how many tablets are placed.
        Assert.Equal(Color.white, l.DoorTablets[0].color);
        Assert.Equal(Color.black, l.DoorTablets[1].color);
        Assert.Equal(PlayerInfo.playerStates.Normal, l.Info.GetState());
        // With one tablet placed the first statue is still dark; the cheat test expects statue 2
        // to glow once all six are placed.
        Assert.False(l.StatueGlows[0].emission.enabled);
    }

    [Fact]
    public void ALockWithoutItsTabletOffersNothing()
    {
        Level l = Level.Build(new Vector3(18, 0));
        Host.Frame();
        l.Enter(l.Locks[2]);
        // Pressing X for a second at a lock whose tablet is not held must neither offer PLACE nor
        // move the player.
        Press("X", 1f);
        Assert.NotEqual("PLACE", l.PromptText.text);
        Near(new Vector3(18, 0), l.PlayerPos);
    }

    [Fact]
    public void AnAuraDiscoversItsArchAndTheMenuLightsItAndClosesByItself()
    {
        Level l = Level.Build(new Vector3(30, 0));
        Host.Frame();
        l.Enter(l.Auras[3]);
        Assert.False(l.Auras[3].gameObject.activeSelf);
        Assert.True(l.Tablets.archDiscoveredByPos[3]);
        Assert.True(SaveLoad.ArchwatsDiscovered[3]);
        Assert.Equal(PlayerInfo.playerStates.Inventory, l.Info.GetState());
        // Timeline from the touch: at 1 s the found-new menu shows, at 2.5 s the arch light is
        // still fading in, and by 5 s it is fully white and the menu has closed itself.
        Host.Run(1f);
        Assert.Equal(CanvasInventory.MenuStates.MenuFoundNew, l.Inventory.GetMenuState());
        Host.Run(1.5f);
        Assert.True(l.ArchLights[3].color.a < 1f);
        Host.Run(2.5f);
        Assert.Equal(Color.white, l.ArchLights[3].color);
        Assert.Equal(CanvasInventory.MenuStates.MenuDeactivated, l.Inventory.GetMenuState());
        Assert.Equal(PlayerInfo.playerStates.Normal, l.Info.GetState());
    }

    [Fact]
    public void TheInventoryOpensMovesOnlyAmongFoundArchesClosesAndCarriesThePlayerToTheChosenArch()
    {
        Level l = Level.Build(new Vector3(45, 0));
        Host.Frame();
        // Only slots 0 and 4 are discovered, so moving right from slot 0 is expected to land on
        // slot 4, skipping 1 to 3, and moving vertically returns to slot 0.
        l.Inventory.FoundArch(TabletManager.TabletType.One);
        l.Inventory.FoundArch(TabletManager.TabletType.Five);
        Press("Y", 1f);
        Assert.Equal(PlayerInfo.playerStates.Inventory, l.Info.GetState());
        Assert.Equal(CanvasInventory.MenuStates.MenuJustActivated, l.Inventory.GetMenuState());
        Hold("Horizontal", 1, 0.02f);
        Host.Run(0.5f);
        Assert.True(l.Cursors[4].enabled);
        Hold("Vertical", 1, 0.02f);
        Host.Run(0.5f);
        Assert.True(l.Cursors[0].enabled);
        Assert.False(l.Cursors[1].enabled || l.Cursors[4].enabled);
        Press("B", 1.5f);
        Assert.Equal(CanvasInventory.MenuStates.MenuDeactivated, l.Inventory.GetMenuState());
        Assert.Equal(PlayerInfo.playerStates.Normal, l.Info.GetState());

        Press("Y", 1f);
        Press("X", 1f);
        Assert.Equal(CanvasInventory.MenuStates.FlyToTarget, l.Inventory.GetMenuState());
        // During the flight the camera zooms out past its normal size of 5, and is back at exactly
        // 5 when the player arrives.
        Assert.True(l.Cam.orthographicSize > 5f);
        Host.Run(1.2f);
        Near(l.Archways[0].position, l.PlayerPos);
        Assert.Equal(5f, l.Cam.orthographicSize);
        Assert.Equal(CanvasInventory.MenuStates.MenuDeactivated, l.Inventory.GetMenuState());
        Assert.Equal(PlayerInfo.playerStates.Normal, l.Info.GetState());
        Host.Run(1f);
        // The camera follows the player and is expected within one unit of the arch a second after
        // arrival.
        Near(l.Archways[0].position, l.Cam.transform.position, 1f);
    }

    [Fact]
    public void TheMenuShowsTheCursorXUsesAndXDoesNotFlyToAnUndiscoveredArch()
    {
        Level l = Level.Build(new Vector3(45, 0));
        TabletPickup pickup = Pickup(TabletManager.TabletType.Three);
        Host.Frame();
        l.Enter(l.Auras[1]);
        // Five seconds lets the auto-closing found-new menu finish before Y reopens it.
        Host.Run(5f);
        Press("Y", 1f);
        Assert.True(l.Cursors[1].enabled);
        Press("B", 1.5f);

        // Taking tablet Three moves the menu cursor to slot 2, whose arch is undiscovered, so X
        // leaves the menu open and the player in place.
        l.Enter(pickup);
        Press("Y", 1f);
        Assert.True(l.Cursors[2].enabled);
        Assert.False(l.Cursors[1].enabled);
        Press("X", 1f);
        Assert.Equal(CanvasInventory.MenuStates.MenuJustActivated, l.Inventory.GetMenuState());
        Near(new Vector3(45, 0), l.PlayerPos);
    }

    [Fact]
    public void CheatsFindAllArchesShowTheMapCollectAndPlaceAllTabletsAndOpenTheDoor()
    {
        Level l = Level.Build();
        Add<Cheats>(Make("Cheats"));
        Host.Frame();
        // Cheat buttons are found by their exact labels, line breaks included, and each needs a
        // frame to take effect.
        Host.ClickGui("Discover\nAll Arches");
        Host.Frame();
        Assert.True(l.Inventory.IsTeleportAllowed(5));
        Host.ClickGui("Map");
        Host.Frame();
        Assert.True(l.MapPanel.activeSelf);
        Host.ClickGui("Collect\nAll Tablets");
        Host.Frame();
        Assert.Equal(6, l.Tablets.GetTotalTablets());
        Host.ClickGui("Place\nAll Tablets");
        Host.Frame();
        Assert.DoesNotContain(false, l.Tablets.tabletsInPlace);
        Assert.True(l.Placed[5].activeSelf);
        Assert.Equal(Color.white, l.DoorTablets[5].color);
        Assert.True(l.StatueGlows[2].emission.enabled);
        Host.ClickGui("Teleport\nTo Big Door");
        Host.Frame();
        Near(l.Door.transform.position, l.PlayerPos);
        Host.ClickGui("Open bigDoor");
        Host.Frame();
        Assert.False(l.ClosedDoor.activeSelf);
        Assert.True(SaveLoad.MainDoorOpen);
    }
}
