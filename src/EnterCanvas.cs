using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The door prompt: its images fade in and out where a door puts it.
/// </summary>
public class EnterCanvas : MonoBehaviour
{
    public static EnterCanvas _EC;

    [SerializeField]
    private Image[] images;

    private Color c_full = new Color(1, 1, 1, 1);
    private Color c_alpha = new Color(1, 1, 1, 0);

    private float amount;
    /// <summary>
    /// The sign sets the fade direction; a magnitude of 2 gives a full fade in 0.5 seconds.
    /// </summary>
    private float dir = -2;
    private Vector3 outsidePos;

    private void Awake()
    {
        _EC = this;
    }

    public void teleport(Vector3 v)
    {
        transform.position = v;
    }

    private void Update()
    {
        amount = Mathf.Clamp01(amount + dir * Time.deltaTime);
        foreach (Image i in images)
        {
            i.color = Color.Lerp(c_alpha, c_full, amount);
        }
    }

    public void FadeIn()
    {
        dir = Mathf.Abs(dir);
    }

    public void FadeOut()
    {
        dir = -Mathf.Abs(dir);
    }

    /// <summary>
    /// Remembers the door outside, where the prompt stands on the way in.
    /// </summary>
    public void LocateWhilstInside()
    {
        outsidePos = transform.position;
    }

    public void LocateRevert()
    {
        transform.position = outsidePos;
    }
}
