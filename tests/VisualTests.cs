/*
 * Tests for small visual components: the reflection zone's camera toggling, texture scrolling, a
 * looped tile's visibility window, and the Tiled importer's initial opacity and leftover-import
 * warning. Each test builds only the objects its component needs and checks the result after a set
 * run time.
 */
using Tiled2Unity;
using UnityEngine;
using Xunit;
using static SceneKit;

/// <summary>The small visual parts.</summary>
public class VisualTests : GameTest
{
    [Fact]
    public void TheReflectionTurnsOnAndOffOnlyInTheNormalStateAndIsOffAtLowestQuality()
    {
        Level l = Level.Build();
        GameObject zone = Make("Reflection");
        Add<BoxCollider2D>(zone);
        Camera cam = Add<Camera>(Make("ReflectionCamera"), ("enabled", false));
        GameObject projection = Make("Projection");
        projection.SetActive(false);
        Add<ReflectionGrid>(zone, ("reflectionCams", cam), ("projection", projection));
        Host.Frame();
        l.Enter(zone.transform);
        Assert.True(cam.enabled && projection.activeSelf);
        l.Exit(zone.transform);
        Assert.False(cam.enabled || projection.activeSelf);
        // Entering the zone outside the Normal state must not turn the reflection on, but leaving
        // it outside Normal must not turn it off either.
        l.Info.SetState(PlayerInfo.playerStates.Inventory);
        l.Enter(zone.transform);
        Assert.False(cam.enabled);
        l.Info.SetState(PlayerInfo.playerStates.Normal);
        l.Enter(zone.transform);
        l.Info.SetState(PlayerInfo.playerStates.Inventory);
        l.Exit(zone.transform);
        Assert.True(cam.enabled);

        // At quality level 0 a newly made grid is expected to disable its own collider, so the
        // zone can never be entered.
        QualitySettings.SetQualityLevel(0);
        GameObject low = Make("LowReflection");
        BoxCollider2D lowZone = Add<BoxCollider2D>(low);
        Add<ReflectionGrid>(low, ("reflectionCams", cam), ("projection", projection));
        Host.Frame();
        Assert.False(lowZone.enabled);
    }

    [Fact]
    public void TheTextureOffsetScrollsAndWrapsPastOne()
    {
        MeshRenderer ren = Add<MeshRenderer>(Make("Water"));
        Add<UVScroll>(ren.gameObject, ("ren", ren), ("speed", 0.5f));
        Host.Run(1f);
        Assert.Equal(0.5f, ren.material.GetTextureOffset("_MainTex").x, 0.02f);
        // At 0.5 units a second the offset reaches 1.05 after 2.1 seconds in all, and wrapping
        // past one leaves about 0.05.
        Host.Run(1.1f);
        Assert.InRange(ren.material.GetTextureOffset("_MainTex").x, 0f, 0.1f);
    }

    [Fact]
    public void ATileShowsOnlyInItsWindowOfTheLoop()
    {
        MeshRenderer ren = Add<MeshRenderer>(Make("Tile"));
        Add<TileAnimator>(ren.gameObject, ("StartTime", 1f), ("Duration", 1f), ("TotalAnimationTime", 3f));
        bool[] seen = new bool[5];
        for (int i = 0; i < 5; i++)
        {
            // Samples fall at 0.5, 1.5, 2.5, 3.5 and 4.5 seconds; in a 3-second loop these are
            // 0.5, 1.5, 2.5, 0.5 and 1.5, and only 1.5 lies in the window from 1 to 2.
            Host.Run(i == 0 ? 0.5f : 1f);
            seen[i] = ren.enabled;
        }
        Assert.Equal(new[] { false, true, false, false, true }, seen);
    }

    [Fact]
    public void TheInitialOpacityIsAppliedAndALeftoverImportLogsAnError()
    {
        MeshRenderer ren = Add<MeshRenderer>(Make("Layer"));
        Add<TiledInitialShaderProperties>(ren.gameObject, ("InitialOpacity", 0.5f));
        Add<ImportBehaviour>(Make("Import"), ("ImportName", "map"));
        Host.Frame();
        Assert.Equal(new Color(1, 1, 1, 0.5f), ren.material.GetColor("_Color"));
        // The error names the import, here "map", so the message prefix is checked rather than the
        // whole text.
        Assert.Contains(Host.Log, m => m.StartsWith("Error: ImportBehaviour map left in scene"));
    }
}
