/*
 * Builds the main menu from code and then drives and reads it the way a player would. Build
 * creates the player, sounds, fade, the four menu items with their highlights, the controls panel
 * and the new-game question, then hands them all by field name to a MainMenuControls component.
 * Hover and Click send pointer events to the items, and Describe turns the visible state back into
 * text. Build must run first, because the other methods read the fields it fills.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// The main menu scene: the menu with its four items and their highlights, the controls panel, the
/// new-game question, the fade-out, the snapshots and a player for input and UI sounds.
/// </summary>
public class MenuScene
{
    /// <summary>
    /// Index 0 is the menu scene; Describe and Program treat any other active scene as having left
    /// the menu.
    /// </summary>
    public static readonly string[] Scenes = { "MainMenu", "introLevel", "MainLevel" };
    /// <summary>
    /// The first four names are the menu items, in the same order as the selectedItems values cast
    /// from the loop index; No and Yes match Items 4 and 5.
    /// </summary>
    public static readonly string[] ItemNames = { "Start", "Continue", "Controls", "Exit", "No", "Yes" };

    public readonly Color QuestionRed = new Color(0.76f, 0, 0), QuestionFaded = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    public GameObject[] Highlights = new GameObject[4];
    public MainMenuMouse[] Items = new MainMenuMouse[6];
    public MainMenuControlsBack Back;
    public GameObject ControlsPanel, Question;
    public Text Yes, No, Continue;
    public GraphicRaycaster FadeRaycaster;

    public static MenuScene Build()
    {
        Host.SetScenes(Scenes);
        var s = new MenuScene();
        SnapShots(out _);
        GameObject player = Make("Player");
        Sounds(Add<PlayerInfo>(player), 3);
        Add<PlayerInputs>(player);

        GameObject fade = Make("Fade");
        // The raycaster starts disabled, and Describe reads it being enabled as a fade-out in
        // progress.
        s.FadeRaycaster = Add<GraphicRaycaster>(fade, ("enabled", false));
        var fadeOut = Add<mainMenuFadeOut>(fade, ("img", Add<Image>(Make("FadeImage"), ("color", new Color(1, 1, 1, 0)))));

        var texts = new Graphic[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject item = Make(ItemNames[i]);
            texts[i] = Add<Text>(item, ("text", ItemNames[i]));
            s.Items[i] = Add<MainMenuSelections>(item, ("sItem", (MainMenuControls.selectedItems)i));
            s.Highlights[i] = Make(ItemNames[i] + "Highlight");
            // Only Start is highlighted at first, so Describe starts at "selected: Start".
            s.Highlights[i].SetActive(i == 0);
        }
        s.Continue = (Text)texts[1];
        // Continue starts faded, and Program reads it turning white after the first frame as the
        // sign that a save was found.
        s.Continue.color = s.QuestionFaded;
        s.ControlsPanel = Make("ControlsPanel");
        s.ControlsPanel.SetActive(false);
        s.Back = Add<MainMenuControlsBack>(Make("BackButton", default, s.ControlsPanel.transform));
        s.Question = Make("NewGameQuestion");
        s.Question.SetActive(false);
        s.No = Add<Text>(Make("No", default, s.Question.transform), ("text", "No"), ("color", s.QuestionRed));
        // No starts red and Yes faded, so the question first reads "Yes [No]".
        s.Yes = Add<Text>(Make("Yes", default, s.Question.transform), ("text", "Yes"), ("color", s.QuestionFaded));
        s.Items[4] = Add<MainMenuSelections>(s.No.gameObject, ("qItem", MainMenuControls.QuestionItems.No));
        s.Items[5] = Add<MainMenuSelections>(s.Yes.gameObject, ("qItem", MainMenuControls.QuestionItems.Yes));

        Add<MainMenuControls>(Make("Menu"), ("selections", texts), ("SelectionGOs", s.Highlights),
            ("Controls", s.ControlsPanel), ("NewGameQuestion", s.Question), ("mmfo", fadeOut),
            ("Continue", s.Continue), ("FadedTextColor", s.QuestionFaded), ("ActiveTextColor", Color.white),
            ("qRed", s.QuestionRed), ("qFade", s.QuestionFaded), ("BackDrop", Add<Image>(Make("BackDrop"))),
            ("remainders", new Graphic[0]), ("yes", s.Yes), ("no", s.No));
        return s;
    }

    /// <summary>
    /// Each call sends a fresh, empty PointerEventData, so an item can only tell which event
    /// arrived.
    /// </summary>
    public void Hover(int item) => Items[item].OnPointerEnter(new PointerEventData());
    /// <summary>The pointer enters the item before it clicks it, as in the engine.</summary>
    public void Click(int item)
    {
        Hover(item);
        Items[item].OnPointerClick(new PointerEventData());
    }

    /// <summary>What the menu shows now.</summary>
    public string Describe()
    {
        // The checks run from the widest state to the narrowest, so a quit or a scene change wins
        // over anything still shown in the menu.
        if (Host.QuitRequested)
            return "the game quit";
        string scene = SceneManager.GetActiveScene().name;
        if (scene != Scenes[0])
            return "loaded scene " + scene + (SaveLoad.dataLoadRequest ? ", loading the save" : "");
        if (FadeRaycaster.enabled)
            return "fading out";
        if (Question.activeSelf)
            return "question: start a new game over the save? " + (Yes.color == QuestionRed ? "[Yes] No" : "Yes [No]");
        if (ControlsPanel.activeSelf)
            return "controls panel open";
        return "selected: " + ItemNames[System.Array.FindIndex(Highlights, h => h.activeSelf)];
    }
}
