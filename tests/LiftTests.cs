/*
 * Tests the two-stop lift, a vacuum lift and both platform lifters by playing them as a player
 * would. Each test builds a Level with the player beside the ride, builds the ride, runs one
 * frame, then enters triggers, presses buttons and advances time with Host.Run before checking
 * states, positions and what SaveLoad recorded.
 */
using UnityEngine;
using Xunit;
using static SceneKit;

/// <summary>Lifts, vacuum lifts and platform lifts.</summary>
public class LiftTests : GameTest
{
    [Fact]
    public void ACallButtonBringsTheLiftToTheCallerAndOnlyFromTheOtherStop()
    {
        // The player stands at (28, 5), the upper call button, while the cage waits at the bottom
        // stop.
        Level l = Level.Build(new Vector3(28, 5));
        Lift t = Lift.Build(l);
        Host.Frame();
        // The cage is already at the bottom, so the down call shows no CALL DOWN prompt and X
        // leaves the lift in idleDown.
        l.Enter(t.CallDown);
        Assert.NotEqual("CALL DOWN", l.PromptText.text);
        Press("X", 0.1f);
        Assert.Equal(LiftController.liftStates.idleDown, t.Controller.GetState());
        l.Exit(t.CallDown);
        l.Enter(t.CallUp);
        Assert.Equal("CALL UP", l.PromptText.text);
        Press("X", 0.1f);
        Assert.Equal(LiftController.liftStates.goingUp, t.Controller.GetState());
        Host.Run(2f);
        Assert.Equal(LiftController.liftStates.idleUp, t.Controller.GetState());
        Near(t.Top, t.Cage.transform.position);
        // A trip made through the call buttons leaves lift 0's saved state at DEFAULT, unlike the
        // ride below, which records idleUp.
        Assert.Equal(LiftController.liftStates.DEFAULT, SaveLoad.LoadLiftState(0));
    }

    [Fact]
    public void ARiderIsSeatedCarriedInTheCageBetweenShutGatesAndFreedAtTheTop()
    {
        // The player starts on the enter pad at (28, 0); lift number 2 is the index the saved
        // state is read back under.
        Level l = Level.Build(new Vector3(28, 0));
        Lift t = Lift.Build(l, 2);
        Host.Frame();
        l.Enter(t.EnterPad);
        Assert.Equal("RIDE UP", l.PromptText.text);
        Press("X");
        Assert.Equal(PlayerInfo.playerStates.Shuffle, l.Info.GetState());
        // After 2.2 seconds the rider is in the lift, the enter pad's collider is off and idleUp
        // is already saved for lift 2, before the cage arrives.
        Host.Run(2.2f);
        Assert.Equal(rbPhysics.playerEnviromentalStatus.InLift, l.Rb.GetEnviromentalStatus());
        Assert.False(t.EnterPad.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(LiftController.liftStates.idleUp, SaveLoad.LoadLiftState(2));
        Host.Run(1f);
        // One second later the cage is partway up, the bottom gate is shut at local y 0 and the
        // player sits on the seat.
        float y = t.Cage.transform.position.y;
        Assert.InRange(y, 1f, 4f);
        Assert.Equal(0f, t.BottomGate.transform.localPosition.y, 0.02f);
        Near(t.Seat.position, l.PlayerPos, 0.1f);
        Host.Run(1.5f);
        Assert.Equal(LiftController.liftStates.idleUp, t.Controller.GetState());
        Near(t.Top, t.Cage.transform.position);
        // At the top the player is 0.5 above Top, the seat's offset in the cage, and the physics
        // status is back to Normal.
        Near(t.Top + new Vector3(0, 0.5f), l.PlayerPos);
        Assert.Equal(5.321f, t.TopGate.transform.localPosition.y, 0.02f);
        Assert.Equal(rbPhysics.playerEnviromentalStatus.Normal, l.Rb.GetEnviromentalStatus());

        // Passing over the exit pad turns the enter pad's collider back on, through the linkedPad
        // the exit pad was given.
        l.Enter(t.ExitPad);
        l.Exit(t.ExitPad);
        Assert.True(t.EnterPad.GetComponent<BoxCollider2D>().enabled);
    }

    [Fact]
    public void TheVacuumButtonPowersTheLiftUpAndItsPadRidesThePlayerToTheTop()
    {
        Level l = Level.Build(new Vector3(40, 0));
        Vac v = Vac.Build(l, 3);
        Host.Frame();
        l.Enter(v.Pad);
        // Using the pad before the lift is powered leaves the player's status Normal.
        Press("X", 0.1f);
        Assert.Equal(rbPhysics.playerEnviromentalStatus.Normal, l.Rb.GetEnviromentalStatus());
        l.Exit(v.Pad);

        l.Enter(v.Button);
        Assert.Equal("ACTIVATE", l.PromptText.text);
        // Pressing the button starts powering up and records vacuum lift 3 in a save file straight
        // away.
        Press("X");
        Assert.Equal(VacLift.VacuumStatus.PoweringUp, v.Lift.GetVacuumState());
        Assert.True(SaveLoad.LoadVacLifts(3));
        Assert.True(SaveLoad.CheckLoadFile());
        Host.Run(3.7f);
        Assert.Equal(VacLift.VacuumStatus.ON, v.Lift.GetVacuumState());
        Assert.Equal(1f, v.Glow.color.a, 0.01f);
        l.Exit(v.Button);

        l.Enter(v.Pad);
        // The ride prompt is compared exactly, including its two trailing spaces.
        Assert.Equal("RIDE  ", l.PromptText.text);
        Press("X");
        Assert.Equal(VacLift.VacuumStatus.INUSE, v.Lift.GetVacuumState());
        Assert.Equal(rbPhysics.playerEnviromentalStatus.VacuumLift, l.Rb.GetEnviromentalStatus());
        // During the ride the lift reads INUSE; after it the player is at (42, 8) and the lift is
        // back to ON.
        Host.Run(4.1f);
        Near(v.Destination.position, l.PlayerPos);
        Assert.Equal(VacLift.VacuumStatus.ON, v.Lift.GetVacuumState());
        Assert.Equal(rbPhysics.playerEnviromentalStatus.Normal, l.Rb.GetEnviromentalStatus());
    }

    /// <summary>
    /// Runs once for each lifter; LargePlatformController is held as a SmallPlatformLifter, so both
    /// go through the same calls and checks.
    /// </summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void APlatformLiftSeatsThePlayerRaisesItToTheTopAndGivesControlBack(bool large)
    {
        Level l = Level.Build(new Vector3(50, 0));
        GameObject platform = Make("Platform", new Vector3(52, 0));
        Transform seat = Make("Seat", new Vector3(52, 0.5f), platform.transform).transform;
        var ends = new (string, object)[] { ("TopPos", Make("Top", new Vector3(52, 4)).transform), ("EndPos", Make("End", new Vector3(52, 0)).transform) };
        SmallPlatformLifter lifter = Sounds(large ? Add<LargePlatformController>(platform, ends) : Add<SmallPlatformLifter>(platform, ends), 1);
        Host.Frame();
        // ActivateLift is called directly with the seat, without any trigger or button.
        lifter.ActivateLift(seat);
        // Timeline: after 2.2 s the player is in FinalLifts, after 4.2 s between y 1.5 and 3.5,
        // and after 6.4 s the platform is at y 4 with the player 0.5 above it and back to Normal.
        Host.Run(2.2f);
        Assert.Equal(rbPhysics.playerEnviromentalStatus.FinalLifts, l.Rb.GetEnviromentalStatus());
        Host.Run(2f);
        Assert.InRange(l.PlayerPos.y, 1.5f, 3.5f);
        Host.Run(2.2f);
        Near(new Vector3(52, 4), platform.transform.position);
        Near(new Vector3(52, 4.5f), l.PlayerPos);
        Assert.Equal(rbPhysics.playerEnviromentalStatus.Normal, l.Rb.GetEnviromentalStatus());
    }
}
