/*
 * Drives the main menu from stick and button input and from mouse hooks. Update routes input by
 * currentGameState: Paused goes to the four-item menu, Question goes to the new-game confirmation,
 * and Running reads nothing. Each accepted input starts delayer, which sets the shared delaying
 * flag and blocks further input for a short real-time spell. The highlighted item is shown by
 * activating the matching entry of SelectionGOs. New-game, continue and quit choices end in
 * mainMenuFadeOut or Application.Quit.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class MainMenuControls : MonoBehaviour
{
    public enum GameStates { Running, Paused, Question }
    public enum QuestionItems { No, Yes, Null }
    public enum selectedItems { Start, Continue, Controls, Exit };

    [SerializeField]
    private Graphic[] selections;
    /// <summary>
    /// Indexed by (int)selectedItems, so the entries must follow the order Start, Continue,
    /// Controls, Exit.
    /// </summary>
    [SerializeField]
    private GameObject[] SelectionGOs;
    [SerializeField]
    private GameObject Controls;
    [SerializeField]
    private GameObject NewGameQuestion;
    public static MainMenuControls _PM;

    [SerializeField]
    private mainMenuFadeOut mmfo;
    [SerializeField]
    private Text Continue;
    [SerializeField]
    private Color FadedTextColor;
    [SerializeField]
    private Color ActiveTextColor;

    /// <summary>
    /// True when SaveLoad found a save. It decides whether Continue can be selected and whether
    /// Start asks before starting over.
    /// </summary>
    private bool canLoad;

    [SerializeField]
    private Color qRed;
    [SerializeField]
    private Color qFade;

    GameStates currentGameState;
    selectedItems currentSelection;
    /// <summary>
    /// Defaults to No, and QuestionContinue resets it to No each time the question opens, so
    /// confirming at once takes the No path.
    /// </summary>
    QuestionItems QI;

    [SerializeField]
    Graphic BackDrop;
    [SerializeField]
    Graphic[] remainders;

    float timeScale;
    /// <summary>
    /// Set by all three coroutines while they run; MasterInput and QuestionInput ignore input while
    /// it is true.
    /// </summary>
    private bool delaying;

    [SerializeField]
    private Text yes;
    [SerializeField]
    private Text no;

    /// <summary>
    /// The selection starts on Start. With a save, the Continue text gets the active colour and the
    /// selection and highlight move to Continue. Without a save, the Continue text and the
    /// highlights are left as the scene has them.
    /// </summary>
    void CheckCanLoad()
    {
        currentSelection = selectedItems.Start;

        canLoad = SaveLoad.CheckLoadFile();

        if (canLoad)
        {
            Continue.color = ActiveTextColor;

            currentSelection = selectedItems.Continue;

            SetActiveAccept(SelectionGOs[(int)currentSelection]);

        }
    }

    /// <summary>
    /// The menu begins Paused so that Update sends input to MasterInput from the first frame.
    /// </summary>
    void Awake()
    {
        _PM = this;
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;

        SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.Outside, 0);
        CheckCanLoad();
        PauseGame();
    }

    public GameStates GetGameState()
    {
        return currentGameState;
    }

    public void PauseGame()
    {
        currentGameState = GameStates.Paused;
    }

    void UnPause()
    {
    }

    /// <summary>
    /// Waits t seconds of real time in 0.1 s steps. It then snaps each remaining graphic and
    /// selection to transparent and fades it to full alpha over half a second. The remainders are
    /// also activated, and the first SelectionGOs entry is shown.
    /// </summary>
    IEnumerator FadeIN(float t)
    {
        delaying = true;

        while (t > 0)
        {
            t -= 0.1f;

            yield return new WaitForSecondsRealtime(0.1f);
        }

        foreach (Graphic g in remainders)
        {
            g.CrossFadeAlpha(0, 0f, true);
            g.gameObject.SetActive(true);
            g.CrossFadeAlpha(1, 0.5f, true);
        }

        SelectionGOs[0].SetActive(true);
        foreach (Graphic g in selections)
        {
            g.CrossFadeAlpha(0, 0f, true);
            g.CrossFadeAlpha(1, 0.5f, true);
        }

        delaying = false;
    }

    /// <summary>
    /// Starts the fades first and then waits t. After that it deactivates the faded objects, sets
    /// the state to Running, sets Time.timeScale from the timeScale field and reverts the sound
    /// snapshot.
    /// </summary>
    IEnumerator FadeOut(float t)
    {
        delaying = true;

        BackDrop.CrossFadeAlpha(0, 1f, true);
        foreach (Graphic g in selections)
        {
            g.CrossFadeAlpha(0, 0.5f, true);
        }
        foreach (Graphic g in remainders)
        {
            g.CrossFadeAlpha(0, 0.5f, true);
        }

        while (t > 0)
        {
            t -= 0.1f;

            yield return new WaitForSecondsRealtime(0.1f);
        }




        foreach (Graphic g in remainders)
        {
            g.gameObject.SetActive(false);
        }

        foreach (GameObject g in SelectionGOs)
        {
            g.SetActive(false);
        }


        BackDrop.gameObject.SetActive(false);
        SelectionGOs[0].SetActive(false);
        currentGameState = GameStates.Running;
        Time.timeScale = timeScale;

        SnapShotManager._snap.Revert();

        delaying = false;
    }

    /// <summary>
    /// Holds delaying true for 0.1 s unscaled waits while t stays above zero; t = 0.15 runs two
    /// waits, about 0.2 s. Unscaled waits keep running when Time.timeScale is zero.
    /// </summary>
    IEnumerator delayer(float t)
    {
        delaying = true;

        while (t > 0)
        {
            t -= 0.1f;

            yield return new WaitForSecondsRealtime(0.1f);
        }

        delaying = false;
    }
    void Update()
    {
        switch (currentGameState)
        {
            case GameStates.Paused:
                MasterInput();
                break;

            case GameStates.Question:
                QuestionInput();
                break;
        }
    }

    void OpenControls()
    {
        Controls.SetActive(true);
    }

    void CloseControls()
    {
        Controls.SetActive(false);
    }

    void Quit()
    {
        Application.Quit();
    }

    /// <summary>
    /// Hides every highlight and then shows only the one passed in.
    /// </summary>
    void SetActiveAccept(GameObject Me)
    {
        foreach (GameObject a in SelectionGOs)
        {
            a.SetActive(false);
        }

        Me.SetActive(true);
    }

    /// <summary>
    /// Opens the new-game confirmation with No chosen and coloured as the highlight; from now on
    /// Update routes input to QuestionInput.
    /// </summary>
    void QuestionContinue()
    {
        currentGameState = GameStates.Question;
        QI = QuestionItems.No;
        yes.color = qFade;
        no.color = qRed;

        NewGameQuestion.SetActive(true);
    }

    /// <summary>
    /// Start asks for confirmation only when a save exists; otherwise it goes straight to a new
    /// game. Controls toggles its panel open or shut.
    /// </summary>
    void InputA()
    {
        PlayerInfo._PI.PlayUI(PlayerInfo.UISound.Select);
        switch (currentSelection)
        {
            //New Game or Continue
            case selectedItems.Start:

                if (canLoad == false)
                {
                    mmfo.NewGame();
                }
                else if (canLoad == true)
                {
                    QuestionContinue();
                }
                break;

                
            //Load new Level
            case selectedItems.Continue:
                
                mmfo.LoadGame();

                break;

            //Open Controls
            case selectedItems.Controls:

                if (!Controls.activeInHierarchy)
                {
                    OpenControls();
                }
                else if(Controls.activeInHierarchy)
                {
                    CloseControls();
                }

                break;

            //Quit
            case selectedItems.Exit:

                Quit();

                break;
        }
    }

    void InputB()
    {
        PlayerInfo._PI.PlayUI(PlayerInfo.UISound.Back);
        if(Controls.activeInHierarchy == false)
        {
            UnPause();
        }
        else if (Controls.activeInHierarchy)
        {
            CloseControls();
        }
    }

    /// <summary>
    /// Stick values beyond ±0.4 step through the menu and wrap around, skipping Continue when there
    /// is no save. Example: with no save and Controls selected, v = -0.8 moves to Start. The move
    /// sound plays even while the open Controls panel blocks the change.
    /// </summary>
    void Vertical(float v)
    {
        PlayerInfo._PI.PlayUI(PlayerInfo.UISound.Move);


        if(!Controls.activeInHierarchy)
        {
            if (v > 0.4f)
            {
                switch (currentSelection)
                {
                    case selectedItems.Start:
                        if (canLoad)
                        {
                            currentSelection = selectedItems.Continue;
                        }else
                        {
                            currentSelection = selectedItems.Controls;
                        }
                        break;

                    case selectedItems.Continue:
                        currentSelection = selectedItems.Controls;
                        break;

                    case selectedItems.Controls:
                        currentSelection = selectedItems.Exit;
                        break;

                    case selectedItems.Exit:
                        currentSelection = selectedItems.Start;
                        break;

                    default:
                        break;
                }

            }
            else if (v < -0.4f)
            {
                switch (currentSelection)
                {
                    case selectedItems.Start:

                        currentSelection = selectedItems.Exit;

                        break;

                    case selectedItems.Continue:

                        currentSelection = selectedItems.Start;

                        break;

                    case selectedItems.Controls:

                        if (canLoad)
                        {
                            currentSelection = selectedItems.Continue;
                        }
                        else
                        {
                            currentSelection = selectedItems.Start;
                        }
                        break;

                    case selectedItems.Exit:

                        currentSelection = selectedItems.Controls;

                        break;


                }
            }

            SetActiveAccept(SelectionGOs[(int)currentSelection]);
        }


    }

    /// <summary>
    /// With only two answers, either direction flips between No and Yes; a Null answer is left as
    /// it is.
    /// </summary>
    void Horizontal(float h)
    {

        PlayerInfo._PI.PlayUI(PlayerInfo.UISound.Move);

        if (!Controls.activeInHierarchy)
        {
            if (h > 0.4f)
            {
                switch (QI)
                {
                    case QuestionItems.No:

                        QI = QuestionItems.Yes;
                        yes.color = qRed;
                        no.color = qFade;

                        break;

                    case QuestionItems.Yes:

                        QI = QuestionItems.No;
                        yes.color = qFade;
                        no.color = qRed;

                        break;
                }
            }
            else if (h < -0.4f)
            {
                switch (QI)
                {
                    case QuestionItems.No:

                        QI = QuestionItems.Yes;
                        yes.color = qRed;
                        no.color = qFade;

                        break;

                    case QuestionItems.Yes:

                        QI = QuestionItems.No;
                        yes.color = qFade;
                        no.color = qRed;


                        break;
                }
            }

        }

    }

    void StartButton()
    {
        Controls.SetActive(false);
        UnPause();
    }

    /// <summary>
    /// Handles only one input per frame, in priority order stick, A, then B. A holds the lock
    /// longer (0.3) than the others (0.15).
    /// </summary>
    void QuestionInput()
    {
        if (delaying == false)
        {
            float h = PlayerInputs._PI.GetLHorizontal();
            if (Mathf.Abs(h) > 0.4f)
            {
                StartCoroutine(delayer(0.15f));
                Horizontal(h);

            }

            else if (PlayerInputs._PI.GetButtonADown())
            {
                StartCoroutine(delayer(0.3f));
                InputQuestionA();

            }
            else if (PlayerInputs._PI.GetButtonBDown())
            {
                StartCoroutine(delayer(0.15f));
                InputQuestionB();
            }
        }
    }

    /// <summary>
    /// No behaves like B, closing the question and returning to the menu; Yes deletes the save
    /// before starting the new game.
    /// </summary>
    void InputQuestionA()
    {
        switch (QI)
        {
            case QuestionItems.No:
                InputQuestionB();
                break;

            case QuestionItems.Yes:
                //NEW GAME
                SaveLoad.DeleteGame();
                PlayerInfo._PI.PlayUI(PlayerInfo.UISound.Select);
                mmfo.NewGame();
                break;

        }
    }

    void InputQuestionB()
    {
        PlayerInfo._PI.PlayUI(PlayerInfo.UISound.Back);

        NewGameQuestion.SetActive(false);
        currentGameState = GameStates.Paused;
    }

    /// <summary>
    /// Uses the same scheme as QuestionInput, but reads the vertical stick and adds the Start
    /// button.
    /// </summary>
    void MasterInput()
    {
        if (delaying == false)
        {
            float v = PlayerInputs._PI.GetLVertical();
            if (Mathf.Abs(v) > 0.4f)
            {
                StartCoroutine(delayer(0.15f));
                Vertical(v);

            }

            else if (PlayerInputs._PI.GetButtonADown())
            {
                StartCoroutine(delayer(0.3f));
                InputA();

            }
            else if (PlayerInputs._PI.GetButtonBDown())
            {
                StartCoroutine(delayer(0.15f));
                InputB();
            }
            else if (PlayerInputs._PI.GetStartButtonDown())
            {
                StartCoroutine(delayer(0.15f));
                StartButton();
            }
        }
    }

    /// <summary>
    /// Hovering over Continue does nothing without a save, so the highlight never lands on an item
    /// that cannot be used.
    /// </summary>
    public void Select(selectedItems t)
    {
        if (t != selectedItems.Continue || canLoad == true)
        {
            PlayerInfo._PI.PlayUI(PlayerInfo.UISound.Move);
            currentSelection = t;
            SetActiveAccept(SelectionGOs[(int)currentSelection]);
        }
    }

    public void SelectClick()
    {
        InputA();
    }

    /// <summary>
    /// Sets the answer directly from a hover; a Null answer changes the value but no colours.
    /// </summary>
    public void Select(QuestionItems q)
    {
        QI = q;

        PlayerInfo._PI.PlayUI(PlayerInfo.UISound.Move);

        switch (QI)
        {
            case QuestionItems.No:
                yes.color = qFade;
                no.color = qRed;
                break;

            case QuestionItems.Yes:
                yes.color = qRed;
                no.color = qFade;
                break;

        }
    }

    public void SelectQuestionClick()
    {
        InputQuestionA();
    }

    /// <summary>
    /// Routes the back-element click through InputB, the same path as the B button.
    /// </summary>
    public void CloseController()
    {
        InputB();
    }


}
