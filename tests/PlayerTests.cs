/*
 * Tests the player's basic rules on a freshly built Level: a jump that rises and lands,
 * PlayerInfo's input delay blocking jumps, walking only when rbPhysics allows it and the inventory
 * is shut, and the inventory refusing to teleport without a found arch or outside the main level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The rules the game rests on: walking, jumping, the input delay and the inventory's refusals.</summary>
public class PlayerTests : GameTest
{
    [Fact]
    public void AJumpRisesAndFallsAndADoorDelayStopsJumpingUntilItEnds()
    {
        Level l = Level.Build();
        Host.Frame();
        Press("A", 0.2f);
        Assert.True(l.PlayerPos.y > 0.5f);
        Host.Run(0.6f);
        Assert.Equal(0f, l.PlayerPos.y);

        // The later StartDelay of 0.3 seconds sets the end: 0.2 seconds of pressing plus 0.2 of
        // waiting pass 0.3, so the delay is over well before the first call's 1 second.
        l.Rb.SetJump(false);
        l.Info.StartDelay(1f);
        l.Info.StartDelay(0.3f, false);
        Press("A", 0.2f);
        Assert.Equal(0f, l.PlayerPos.y);
        Assert.True(l.Info.IsDelayed());
        Host.Run(0.2f);
        Assert.False(l.Info.IsDelayed());
        Press("A", 0.2f);
        Assert.True(l.PlayerPos.y > 0.5f);
    }

    [Fact]
    public void ThePlayerWalksOnlyWhenFreeAndNotWhileTheInventoryIsOpen()
    {
        Level l = Level.Build();
        Host.Frame();
        // Y opens the inventory, so the stick does not move the player; B closes it.
        Press("Y", 1f);
        Hold("Horizontal", 1, 0.5f);
        Assert.Equal(0f, l.PlayerPos.x);
        Press("B", 1.5f);
        l.Rb.SetCanMove(false);
        Hold("Horizontal", 1, 0.5f);
        Assert.Equal(0f, l.PlayerPos.x);
        l.Rb.SetCanMove(true);
        Hold("Horizontal", -1, 0.5f);
        // Half a second of holding left moves the player 1.5 units, 3 units a second.
        Assert.Equal(-1.5f, l.PlayerPos.x, 0.05f);
    }

    [Fact]
    public void TheInventoryFliesNowhereWithoutAFoundArchOrOutsideTheMainLevel()
    {
        Level l = Level.Build(new Vector3(45, 0));
        Host.Frame();
        Press("Y", 1f);
        // X with no arch found leaves the menu in MenuJustActivated.
        Press("X", 2.5f);
        Assert.Equal(CanvasInventory.MenuStates.MenuJustActivated, l.Inventory.GetMenuState());
        Press("B", 1.5f);

        // Finding arch One is not enough once Shack is loaded: the menu stays as it was and the
        // player stays at (45, 0).
        l.Inventory.FoundArch(TabletManager.TabletType.One);
        SceneManager.LoadScene("Shack");
        Press("Y", 1f);
        Press("X", 2.5f);
        Assert.Equal(CanvasInventory.MenuStates.MenuJustActivated, l.Inventory.GetMenuState());
        Near(new Vector3(45, 0), l.PlayerPos);
    }
}
