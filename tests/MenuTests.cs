/*
 * Tests the main menu through MenuScene, whose Describe returns a one-line account of what is
 * selected, open, asked or loaded. Input comes from axes through Stick, buttons through Press and
 * the pointer through Hover and Click. Whether a save exists decides where the cursor starts and
 * whether Start asks first, so tests that need one call SaveLoad.SaveToDisk before Open.
 */
using UnityEngine;
using Xunit;

/// <summary>The main menu, driven by the stick, buttons and pointer.</summary>
public class MenuTests : GameTest
{
    MenuScene menu;

    /// <summary>
    /// Builds a fresh menu and runs one frame before any input reaches it.
    /// </summary>
    void Open()
    {
        menu = MenuScene.Build();
        Host.Frame();
    }

    /// <summary>Pushes a stick for one frame, then waits out the menu's lockout.</summary>
    static void Stick(float v, string axis = "Vertical")
    {
        // The axis goes back to zero after one frame so a push moves the selection a single step.
        Host.SetAxis(axis, v);
        Host.Frame();
        Host.SetAxis(axis, 0f);
        Host.Run(0.3f);
    }

    [Fact]
    public void WithoutSaveCursorStartsOnStartSkipsContinueAndStartLoadsTheIntroAfterTheFade()
    {
        Open();
        Assert.Equal("selected: Start", menu.Describe());
        // Without a save, +1 moves from Start to Controls, passing over Continue.
        Stick(1);
        Assert.Equal("selected: Controls", menu.Describe());
        // Hovering index 1 does not change the selection.
        menu.Hover(1);
        Assert.Equal("selected: Controls", menu.Describe());
        Stick(-1);
        Assert.Equal("selected: Start", menu.Describe());
        // A second push of -1 from Start wraps round to Exit.
        Stick(-1);
        Assert.Equal("selected: Exit", menu.Describe());
        Stick(1);
        // Holding A on Start for 1.5 seconds begins the fade; 0.6 seconds more load introLevel
        // without a load request.
        Press("A", 1.5f);
        Assert.Equal("fading out", menu.Describe());
        Host.Run(0.6f);
        Assert.Equal("loaded scene introLevel", menu.Describe());
        Assert.False(SaveLoad.dataLoadRequest);
    }

    [Fact]
    public void WithSaveCursorStartsOnContinueAndALoadsTheMainLevelWithALoadRequest()
    {
        SaveLoad.SaveToDisk();
        Open();
        Assert.Equal("selected: Continue", menu.Describe());
        Assert.Equal(Color.white, menu.Continue.color);
        Press("A", 2.1f);
        Assert.Equal("loaded scene MainLevel, loading the save", menu.Describe());
    }

    [Fact]
    public void StartOverASaveAsksFirstNoReturnsAndYesDeletesTheSaveAndStarts()
    {
        SaveLoad.SaveToDisk();
        Open();
        // From Continue, -1 moves to Start, where A raises the question with No highlighted.
        Stick(-1);
        Press("A", 0.5f);
        Assert.Equal("question: start a new game over the save? Yes [No]", menu.Describe());
        // A on No closes the question; on the second asking, a horizontal +1 moves the highlight
        // to Yes and B cancels.
        Press("A", 0.5f);
        Assert.Equal("selected: Start", menu.Describe());
        Press("A", 0.5f);
        Stick(1, "Horizontal");
        Assert.Equal("question: start a new game over the save? [Yes] No", menu.Describe());
        Press("B", 0.5f);
        Assert.Equal("selected: Start", menu.Describe());
        Press("A", 0.5f);
        // Clicking index 5 answers Yes with the pointer; the intro loads and the save file is
        // gone.
        menu.Click(5);
        Host.Run(2.1f);
        Assert.Equal("loaded scene introLevel", menu.Describe());
        Assert.False(SaveLoad.CheckLoadFile());
    }

    [Fact]
    public void TheQuestionLeftOnYesReopensShowingNo()
    {
        SaveLoad.SaveToDisk();
        Open();
        Stick(-1);
        Press("A", 0.5f);
        // The question is left with Yes highlighted and cancelled with B; asking again highlights
        // No.
        Stick(1, "Horizontal");
        Press("B", 0.5f);
        Press("A", 0.5f);
        Assert.Equal("question: start a new game over the save? Yes [No]", menu.Describe());
    }

    [Fact]
    public void AClickActsOnTheItemUnderThePointerNotTheHighlightedOne()
    {
        Open();
        // The highlight is on index 3, but the click on index 2 opens the controls panel.
        menu.Hover(3);
        menu.Click(2);
        Assert.Equal("controls panel open", menu.Describe());
    }

    [Fact]
    public void ControlsOpenAndCloseWithAAndBTheButtonsAndTheBackButtonAndExitQuits()
    {
        Open();
        menu.Hover(2);
        Press("A", 0.5f);
        Assert.Equal("controls panel open", menu.Describe());
        // The panel closes on B, on the back button's click and on Start, and ignores the stick
        // while open.
        Press("B", 0.5f);
        Assert.Equal("selected: Controls", menu.Describe());
        menu.Click(2);
        Assert.Equal("controls panel open", menu.Describe());
        Stick(1);
        Assert.Equal("controls panel open", menu.Describe());
        menu.Back.OnPointerClick(null);
        Assert.Equal("selected: Controls", menu.Describe());
        menu.Click(2);
        Press("Start", 0.5f);
        Assert.Equal("selected: Controls", menu.Describe());
        menu.Hover(3);
        Press("A", 0.5f);
        Assert.Equal("the game quit", menu.Describe());
    }
}
