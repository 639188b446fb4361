using UnityEngine;

/// <summary>
/// The Start button pauses and resumes the game, stopping game time and showing the panel.
/// </summary>
public class PauseMenu : MonoBehaviour
{
    public enum gameStates { GameOn, Paused }

    public static PauseMenu _PM;

    [SerializeField]
    GameObject panel;

    gameStates currentState = gameStates.GameOn;

    void Awake()
    {
        _PM = this;
    }

    public gameStates GetGameState()
    {
        return currentState;
    }

    void Update()
    {
        if (PlayerInputs._PI.GetStartButtonDown())
        {
            currentState = (currentState == gameStates.GameOn) ? gameStates.Paused : gameStates.GameOn;
            Time.timeScale = (currentState == gameStates.Paused) ? 0f : 1f;
            panel.SetActive(currentState == gameStates.Paused);
        }
    }
}
