/*
 * Builds rides for the tests. Lift makes the cable lift with its cage, seat, two gates, two pads
 * and two call buttons; Vac makes a vacuum lift with its button, glow, riding pad and destination.
 * Each Build creates the objects, links them through the name-value pairs given to Add and through
 * Host.Set, and returns the references the tests check.
 */
using UnityEngine;
using static SceneKit;

/// <summary>
/// A two-stop lift at x = 30: the cable hangs from y = 10, its bottom end (and so the cage) at y = 0
/// on the full scale of 1 and at y = 5 on the least of 0.5, one second apart.
/// </summary>
public class Lift
{
    public LiftController Controller;
    public GameObject Cage;
    public Transform Seat;
    public Pads EnterPad, ExitPad;
    public CallButtons CallUp, CallDown;
    public GateController TopGate, BottomGate;
    /// <summary>
    /// The two stops; the cage is made at Bottom with its seat as a child 0.5 above, which is why a
    /// rider ends 0.5 above Top.
    /// </summary>
    public Vector3 Top = new Vector3(30, 5), Bottom = new Vector3(30, 0);

    public static Lift Build(Level l, int liftNumber = 0)
    {
        var t = new Lift();
        GameObject liftObject = Make("Lift", new Vector3(30, 10));
        GameObject cable = Make("Cable", new Vector3(30, 10));
        // The cable's bottom end is a child of the cable, placed at y = 0 where the cage starts.
        Transform cableBottom = Make("CableBottom", new Vector3(30, 0), cable.transform).transform;
        t.Cage = Make("Cage", t.Bottom);
        t.Seat = Make("Seat", t.Bottom + new Vector3(0, 0.5f), t.Cage.transform).transform;
        // The lift wakes before its gates.
        t.Controller = Sounds(Add<LiftController>(liftObject, ("CableBottom", cableBottom), ("Cable", cable), ("Cage", t.Cage),
            ("Cog", Make("Cog")), ("NoPlayerZone", Add<BoxCollider2D>(liftObject)), ("liftSpeed", 1f), ("cableMinYScale", 0.5f),
            ("cableMaxYScale", 1f), ("liftNumber", liftNumber)), 1);
        // Set as a field after Add, beside the pairs given to Add.
        t.Controller.PlayerSeatedPos = t.Seat.gameObject;
        // Gate 0 is the top gate at (29, 5), gate 1 the bottom one at (29, 0); each gets the
        // controller, and the controller gets both through Host.Set once they exist.
        t.TopGate = Sounds(Add<GateController>(Make("TopGate", new Vector3(29, 5)), ("gate", 0), ("lc", t.Controller)), 2);
        t.BottomGate = Sounds(Add<GateController>(Make("BottomGate", new Vector3(29, 0)), ("gate", 1), ("lc", t.Controller)), 2);
        Host.Set(t.Controller, "GCTop", t.TopGate);
        Host.Set(t.Controller, "GCBottom", t.BottomGate);

        GameObject enter = Make("EnterPad", new Vector3(28, 0));
        GameObject exit = Make("ExitPad", new Vector3(26, 0));
        // Kept so the exit pad can hold it as linkedPad: it is this collider that is off during a
        // ride and back on after the exit pad.
        BoxCollider2D enterBox = Add<BoxCollider2D>(enter);
        Add<BoxCollider2D>(exit);
        t.EnterPad = Sounds(Add<Pads>(enter, ("myPad", 0), ("lc", t.Controller), ("boxPos", Make("PadMessage").transform)), 2);
        t.ExitPad = Sounds(Add<Pads>(exit, ("myPad", 1), ("lc", t.Controller), ("linkedPad", enterBox)), 2);
        // Call button 0 sits at the bottom stop's height and button 1 at the top's; each has its
        // own message transform.
        t.CallDown = Sounds(Add<CallButtons>(Make("CallDown", new Vector3(28, 0)), ("LiftButton", 0), ("lc", t.Controller), ("textBoxPos", Make("CallMessage").transform)), 1);
        t.CallUp = Sounds(Add<CallButtons>(Make("CallUp", new Vector3(28, 5)), ("LiftButton", 1), ("lc", t.Controller), ("textBoxPos", Make("CallMessage").transform)), 1);
        return t;
    }
}

/// <summary>A vacuum lift at x = 40 with its button, and a pad that rides to (42, 8).</summary>
public class Vac
{
    public VacButton Button;
    public VacLift Lift;
    public VacPads Pad;
    public Transform Destination;
    public SpriteRenderer Glow, ButtonSprite;

    public static Vac Build(Level l, int liftNumber)
    {
        var v = new Vac();
        // The lift, its pad and the destination share x = 42; the button stands apart at x = 40.
        v.Lift = Add<VacLift>(Make("VacLift", new Vector3(42, 0)));
        // Starts transparent; the vacuum test expects alpha 1 once the lift is ON.
        v.Glow = Add<SpriteRenderer>(Make("VacGlow"), ("color", new Color(1, 1, 1, 0)));
        v.ButtonSprite = Add<SpriteRenderer>(Make("VacButtonSprite"));
        // liftNumber is the index under which pressing the button records the lift in SaveLoad.
        v.Button = Sounds(Add<VacButton>(Make("VacButton", new Vector3(40, 0)), ("vacLift", v.Lift),
            ("ButtonEnableSprites", Add<SpriteRenderer>(Make("VacButtonEnable"))), ("offPanel", Add<SpriteRenderer>(Make("VacOffPanel"))),
            ("sr", v.ButtonSprite), ("ButtonEnableFrames", new[] { new Sprite(), new Sprite(), new Sprite() }),
            ("GlowSprits", new[] { v.Glow }), ("buttonInfoPos", Make("VacMessage").transform), ("vacuumLiftNumber", liftNumber)), 3);
        v.Destination = Make("VacTop", new Vector3(42, 8)).transform;
        v.Pad = Sounds(Add<VacPads>(Make("VacPad", new Vector3(42, 0)), ("vac", v.Lift), ("textBoxPos", Make("VacPadMessage").transform),
            ("Destination", v.Destination)), 1);
        return v;
    }
}
