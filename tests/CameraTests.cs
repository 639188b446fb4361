/*
 * xUnit scenarios for the camera side of the game: following the player within a clamp, the
 * endless-fall shaft that lifts player and camera together, the screen-edge wrap with its copy,
 * the zoom zone, pixel-perfect sizing and the room camera. Each test builds its scene with
 * Level.Build and SceneKit's Make and Add. It then advances time only through Host.Frame,
 * Host.Run, Press and Hold, and checks positions, camera sizes and mixer snapshots between steps.
 */
using UnityEngine;
using Xunit;
using static SceneKit;

/// <summary>The camera follow, the endless fall, the screen wrap and zoom, and the
/// camera sizing parts.</summary>
public class CameraTests : GameTest
{
    [Fact]
    public void TheCameraFollowsTheWalkingPlayerInsideItsClamp()
    {
        Level l = Level.Build();
        // Caps the follow at x 6 and z -30. The player walks 3 units a second, as x 3 after one
        // second shows, so the later three-second hold carries it well past 6 and the camera must
        // stop at the cap.
        Host.Set(l.Follow, "maxCamPos", new Vector3(6, 100, -30));
        Host.Frame();
        Assert.False(Cursor.visible);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Hold("Horizontal", 1, 1f);
        Near(new Vector3(3, 0), l.PlayerPos);
        Host.Run(8f);
        Near(new Vector3(3, 0, -30), l.Cam.transform.position, 0.1f);
        Assert.Equal(-30f, l.Cam.transform.position.z, 0.01f);
        Hold("Horizontal", 1, 3f);
        Host.Run(3f);
        Assert.Equal(6f, l.Cam.transform.position.x, 0.01f);
    }

    [Fact]
    public void ReachingAShaftPieceMovesItThePlayerAndTheCameraBackUpOnceInARow()
    {
        Level l = Level.Build(new Vector3(0, -45, -1));
        GameObject top = Make("Top", new Vector3(0, -28.802f));
        GameObject bottom = Make("Bottom", new Vector3(0, -49.923f));
        top.tag = "Top";
        bottom.tag = "Bottom";
        InfinteFall fall = Add<InfinteFall>(Make("Fall"), ("piece1", top), ("piece2", bottom), ("guy", l.Player), ("mainCam", l.Cam.gameObject), ("fol", l.Follow));
        Add<Detection>(top, ("faller", fall));
        Add<Detection>(bottom, ("faller", fall));
        l.Cam.transform.position = new Vector3(0, -43, -30);
        Host.Frame();
        // The camera-to-player offset before the shift; the camera must move by the same amount as
        // the player so this gap survives.
        float gap = l.Cam.transform.position.y - l.PlayerPos.y;

        Host.Enter(top, l.PlayerCol);
        Near(new Vector3(0, -45), l.PlayerPos);
        // The two pieces swap heights, and the player rises by their difference: -45 + (49.923 -
        // 28.802) = -45 + 21.121 = -23.879, with its z of -1 untouched.
        Host.Enter(bottom, l.PlayerCol);
        Assert.Equal(-28.802f, bottom.transform.position.y, 0.01f);
        Assert.Equal(-49.923f, top.transform.position.y, 0.01f);
        // 4.923 above the piece's place before, and after.
        Assert.Equal(-23.879f, l.PlayerPos.y, 0.01f);
        Assert.Equal(-1f, l.PlayerPos.z);
        Assert.Equal(-23.879f + gap, l.Cam.transform.position.y, 0.01f);
        // A second touch of the same piece, with no touch of the other between, must leave
        // everything where it is.
        Host.Enter(bottom, l.PlayerCol);
        Assert.Equal(-23.879f, l.PlayerPos.y, 0.01f);
    }

    [Fact]
    public void PastTheScreenEdgeACopyShowsThenThePlayerWrapsAndTheZoomEasesFromMaxToDefault()
    {
        Level l = Level.Build();
        l.Follow.enabled = false;
        GameObject copy = Make("Replicant", new Vector3(0, -20));
        Add<CameraBounds>(Make("Bounds"), ("ActualPlayer", l.Player), ("Replicant", copy), ("playerLeft", Make("Left").transform), ("playerRight", Make("Right").transform));
        GameObject zoom = Make("ZoomZone");
        Add<ColourFade>(zoom, ("col", Add<BoxCollider2D>(zoom)));
        Host.Frame();
        Assert.Equal(10f, l.Cam.orthographicSize);
        Assert.Equal("Intro", l.Snapshot);

        // Near the right edge at x 18, the copy appears on the left at about -7.58, on the
        // player's row at y 0.
        l.Player.transform.position = new Vector3(18, 0);
        Host.Frame();
        Assert.Equal(-7.58f, copy.transform.position.x, 0.05f);
        Assert.Equal(0f, copy.transform.position.y);
        // Past the edge at 18.6, the player itself jumps to about -7.28 and the copy goes back to
        // its parked place (0, -20). The left edge mirrors this: -18.6 becomes about 16.98.
        l.Player.transform.position = new Vector3(18.6f, 0);
        Host.Frame();
        Assert.Equal(-7.28f, l.PlayerPos.x, 0.05f);
        Near(new Vector3(0, -20), copy.transform.position);
        l.Player.transform.position = new Vector3(-18.6f, 0);
        Host.Frame();
        Assert.Equal(16.98f, l.PlayerPos.x, 0.05f);

        // Entering the zone switches the mixer to Outside and eases the size from 10 toward 5:
        // between 7 and 8 after 1.5 s and 5 after 3.1 s. After that the zone's collider is off.
        Host.Enter(zoom, l.PlayerCol);
        Assert.Equal("Outside", l.Snapshot);
        Host.Run(1.5f);
        Assert.InRange(l.Cam.orthographicSize, 7f, 8f);
        Host.Run(1.6f);
        Assert.Equal(5f, l.Cam.orthographicSize, 0.1f);
        Assert.False(zoom.GetComponent<BoxCollider2D>().enabled);
    }

    [Theory]
    [InlineData(1920, 10f)]
    [InlineData(1440, 13.333f)]
    public void PixelPerfectSizesTheCameraForTheScreenShape(int width, float size)
    {
        Screen.width = width;
        GameObject cam = Make("Main Camera");
        cam.tag = "MainCamera";
        Add<Camera>(cam);
        Add<pixelPerfect>(cam, ("PIXELS_TO_UNITS", 27));
        Host.Frame();
        Assert.Equal(size, cam.GetComponent<Camera>().orthographicSize, 0.01f);
    }

    [Fact]
    public void BoundsClampOnlyWhenOnAndTheRoomCameraCopiesTheMainOneOnEveryEnable()
    {
        GameObject boxed = Make("Boxed", new Vector3(5, -5, 0));
        var clamp = Add<bounds>(boxed, ("minCameraPos", new Vector3(-1, -1, -1)), ("maxCamersPos", new Vector3(1, 1, 1)));
        GameObject main = Make("Main Camera", new Vector3(3, 4, -30));
        main.tag = "MainCamera";
        Camera mainCam = Add<Camera>(main, ("orthographicSize", 7f));
        Camera room = Add<Camera>(Make("RoomCamera"));
        GameObject fader = Make("RoomFade");
        // The fader starts inactive so that each SetActive(true) below is a fresh enable.
        fader.SetActive(false);
        Add<CamTransFade>(fader, ("roomCam", room));
        Host.Frame();
        Near(new Vector3(5, -5), boxed.transform.position);
        clamp.Bounds = true;
        Host.Frame();
        // With Bounds on, x 5 and y -5 are pulled to the range's 1 and -1; before that the same
        // range left the object alone.
        Assert.Equal(new Vector3(1, -1, 0), boxed.transform.position);

        fader.SetActive(true);
        Host.Frame();
        Assert.Equal(new Vector3(3, 4, -30), room.transform.position);
        Assert.Equal(7f, room.orthographicSize);
        fader.SetActive(false);
        Host.Frame();
        // Changing the main camera while the fader is off checks that the room camera copies it on
        // every enable, not just the first.
        main.transform.position = new Vector3(8, 1, -30);
        mainCam.orthographicSize = 4f;
        fader.SetActive(true);
        Host.Frame();
        Assert.Equal(new Vector3(8, 1, -30), room.transform.position);
        Assert.Equal(4f, room.orthographicSize);
    }
}
