using UnityEngine;

/// <summary>
/// The pad's buttons and left stick, read through the input manager's names.
/// </summary>
public class PlayerInputs : MonoBehaviour
{
    public static PlayerInputs _PI;

    void Awake()
    {
        _PI = this;
    }

    public bool GetButtonXDown()
    {
        return Input.GetButtonDown("X");
    }

    public bool GetButtonADown()
    {
        return Input.GetButtonDown("A");
    }

    public bool GetButtonBDown()
    {
        return Input.GetButtonDown("B");
    }

    public bool GetButtonYDown()
    {
        return Input.GetButtonDown("Y");
    }

    public bool GetStartButtonDown()
    {
        return Input.GetButtonDown("Start");
    }

    public float GetLHorizontal()
    {
        return Input.GetAxis("Horizontal");
    }

    /// <summary>
    /// Positive is down the menus' lists.
    /// </summary>
    public float GetLVertical()
    {
        return Input.GetAxis("Vertical");
    }
}
