/*
 * xUnit scenarios for the flight totem and its zone, a flock of birds with landing spots, and a
 * bug walking a square loop. The Totem and Bug helpers build their scenes and run at least one
 * frame before returning, so each test starts from objects that have already updated. The tests
 * then give input through Press, Hold, Level.Enter and Host.ClickGui, and check player states,
 * particle emission and positions.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static SceneKit;

/// <summary>The flying totem, the birds and the bug.</summary>
public class CreatureTests : GameTest
{
    /// <summary>A totem at (110, 0) whose flight zone circles (112, 2); the player stands at the totem.</summary>
    static (Level, FlyTotem, FlyTotemZone, ParticleSystem[]) Totem()
    {
        Level l = Level.Build(new Vector3(110, 0));
        // The level's own jet and bubble plus the totem's pair. All four start switched off, so
        // the tests can see flight turn them on and landing turn them off.
        ParticleSystem totemJet = Add<ParticleSystem>(Make("TotemJet")), totemBubble = Add<ParticleSystem>(Make("TotemBubble"));
        ParticleSystem[] particles = { l.Jet, l.Bubble, totemJet, totemBubble };
        foreach (ParticleSystem p in particles)
            p.SetEmission(false);
        GameObject zoneObject = Make("FlyZone", new Vector3(112, 2));
        CircleCollider2D circle = Add<CircleCollider2D>(zoneObject, ("radius", 3f));
        var particleController = Add<TotemParticleController>(Make("TotemTop", new Vector3(110, 1)), ("totemTarget", Make("TotemJetTarget").transform),
            ("jet", totemJet), ("bubble", totemBubble));
        FlyTotemZone zone = Sounds(Add<FlyTotemZone>(zoneObject, ("flightZone", circle), ("tot", particleController)), 2);
        GameObject totemObject = Make("FlyTotem", new Vector3(110, 0));
        FlyTotem totem = Sounds(Add<FlyTotem>(totemObject, ("activation", Add<BoxCollider2D>(totemObject)), ("ftz", zone),
            ("msgBox", Make("FlightMessage").transform)), 1);
        Host.Frame();
        return (l, totem, zone, particles);
    }

    [Fact]
    public void XAtTheTotemFliesThePlayerInsideTheZoneWithParticlesAndXAfterTheDelayLands()
    {
        var (l, totem, zone, particles) = Totem();
        l.Enter(totem);
        Assert.Equal("FLIGHT", l.PromptText.text);
        // X starts the flight while the player is still at the totem. The exit that follows must
        // not end it, as the checks after it show.
        Press("X");
        l.Exit(totem);
        Assert.Equal(PlayerInfo.playerStates.Flying, l.Info.GetState());
        Assert.Equal(rbPhysics.playerEnviromentalStatus.Flying, l.Rb.GetEnviromentalStatus());
        Assert.All(particles, p => Assert.True(p.emission.enabled));
        Press("X", 0.1f);
        Assert.Equal(FlyTotemZone.flightState.flying, zone.GetCurrentFlightState());

        // Three seconds of holding right must carry the player past x 114 yet keep it within 3
        // (plus 0.01) of the zone's centre (112, 2), so the circle's edge at x 115 bounds the
        // flight.
        Hold("Horizontal", 1, 3f);
        Assert.True(l.PlayerPos.x > 114f);
        Assert.True(Vector3.Distance(new Vector3(112, 2, l.PlayerPos.z), l.PlayerPos) <= 3.01f);
        Hold("Vertical", -1, 0.5f);
        Assert.True(l.PlayerPos.y > 2.5f);
        // Another X lands: player and physics are back to Normal and all four particle systems are
        // off.
        Press("X", 0.1f);
        Assert.Equal(PlayerInfo.playerStates.Normal, l.Info.GetState());
        Assert.Equal(rbPhysics.playerEnviromentalStatus.Normal, l.Rb.GetEnviromentalStatus());
        Assert.All(particles, p => Assert.False(p.emission.enabled));
    }

    [Fact]
    public void XAfterTheDelayLandsThePlayerOverTheTotemWithoutTakingOffAgain()
    {
        var (l, totem, zone, _) = Totem();
        l.Enter(totem);
        // X, one second, then X again, all without leaving the totem's box, must land the player
        // rather than start another flight.
        Press("X", 1f);
        Press("X", 0.1f);
        Assert.Equal(PlayerInfo.playerStates.Normal, l.Info.GetState());
        Assert.Equal(FlyTotemZone.flightState.notFlying, zone.GetCurrentFlightState());
    }

    [Fact]
    public void TouchedBirdsFlyToLandingSpotsPastHalfTheFlockAllFlyAndAfterTheQuietTimeAllReturn()
    {
        Level l = Level.Build(new Vector3(0, -5));
        // Four spots in a row from (8, 3) to (11, 3), one per bird; bird i starts at (i, 0) under
        // the flock.
        Transform[] spots = Enumerable.Range(0, 4).Select(i => Make("Spot" + i, new Vector3(8 + i, 3)).transform).ToArray();
        GameObject flock = Make("Flock");
        BirdGroup group = Add<BirdGroup>(flock, ("BirdGroupSpeed", 4f), ("lc", Add<LandingCluster>(Make("Landing"), ("landingPositions", spots))));
        var birds = new BirdScatter[4];
        AudioClip[] calls = Enumerable.Range(0, 28).Select(i => AudioClip.Create("call" + i, 22050, 1, 44100, false)).ToArray();
        for (int i = 0; i < 4; i++)
        {
            GameObject bird = Make("Bird" + i, new Vector3(i, 0), flock.transform);
            Add<SpriteRenderer>(bird);
            Add<Animator>(bird);
            Add<BoxCollider2D>(bird);
            birds[i] = Sounds(Add<BirdScatter>(bird, ("myBirdGroup", group), ("variationClips", calls)), 2);
        }
        Host.Set(group, "birds", birds);
        Host.Frame();

        // One touched bird flies alone: after 4 s it sits on spot 0 while bird 1 is still at its
        // start.
        l.Enter(birds[0]);
        Host.Run(4f);
        Near(spots[0].position, birds[0].transform.position);
        Near(new Vector3(1, 0), birds[1].transform.position);
        // Touches two and three take the count past half of four. After 5 s every bird, the
        // untouched bird 3 as well, must be on its spot.
        l.Enter(birds[1]);
        l.Enter(birds[2]);
        Host.Run(5f);
        for (int i = 0; i < 4; i++)
            Near(spots[i].position, birds[i].transform.position);
        // Five quiet seconds later the flock is still perched. After 7.5 more seconds all birds
        // are home with their colliders enabled again.
        Host.Run(5f);
        Near(spots[3].position, birds[3].transform.position);
        Host.Run(7.5f);
        for (int i = 0; i < 4; i++)
        {
            Near(new Vector3(i, 0), birds[i].transform.position);
            Assert.True(birds[i].GetComponent<BoxCollider2D>().enabled);
        }
    }

    static readonly Vector3[] corners = { new Vector3(0, 0), new Vector3(2, 0), new Vector3(2, 2), new Vector3(0, 2) };

    /// <summary>A bug walking a 2 x 2 square at speed 2, its l2 button pressed the given times.</summary>
    static (GameObject bug, Animator anim, GameObject walker) Bug(int presses)
    {
        GameObject bug = Make("Bug");
        Animator anim = Add<Animator>(bug);
        GameObject walker = Make("BugWalker");
        Add<BugMovement>(walker, ("BugPositions", corners.Select(c => Make("Point", c).transform).ToArray()),
            ("bug", bug.transform), ("anim", anim), ("bugSpeed", 2f));
        Host.Frame();
        for (int p = 0; p < presses; p++)
        {
            Host.ClickGui("l2");
            Host.Frame();
        }
        return (bug, anim, walker);
    }

    [Fact]
    public void TheL2ButtonWalksTheBugAroundItsWholeLoop()
    {
        // One press of l2 sets Moving. Within 600 frames the bug must come within 0.05 of each
        // corner and change its rotation at least once.
        var (bug, anim, _) = Bug(1);
        Assert.True(anim.GetBool("Moving"));
        var reached = new bool[4];
        bool turned = false;
        for (int f = 0; f < 600; f++)
        {
            Host.Frame();
            for (int i = 0; i < 4; i++)
                reached[i] |= Vector3.Distance(corners[i], bug.transform.position) < 0.05f;
            turned |= bug.transform.eulerAngles != Vector3.zero;
        }
        Assert.Equal(new[] { true, true, true, true }, reached);
        Assert.True(turned);
    }

    [Fact]
    public void ASecondPressOfL2DoesNotSpeedTheBugUp()
    {
        int FramesForOneLap(int presses)
        {
            // Reseeding gives both runs the same random sequence, so a difference in frame count
            // can only come from the extra press.
            Random.InitState(7);
            var (bug, _, walker) = Bug(presses);
            // Starting the count at the number of presses includes the press frames themselves, so
            // both runs measure from the first press.
            int frames = presses;
            bool away = false;
            for (; frames < 2000; frames++)
            {
                float d = Vector3.Distance(corners[0], bug.transform.position);
                // A lap counts only once the bug has been more than 1 away from corner 0 and then
                // comes back within 0.05; the loop gives up at 2000 frames.
                if (d > 1f)
                    away = true;
                else if (away && d < 0.05f)
                    break;
                Host.Frame();
            }
            // Destroying the walker stops the first run's bug from moving on during the second
            // run.
            Object.Destroy(walker);
            return frames;
        }
        Assert.Equal(FramesForOneLap(1), FramesForOneLap(2));
    }
}
