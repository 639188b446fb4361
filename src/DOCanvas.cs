/*
 * Fades a set of images to white and a text label to black, and back to transparent, switching
 * audio snapshots to match. FadeIn sets the text, picks a reading snapshot, saves the player
 * position and starts a rising fade. FadeOut picks the matching normal snapshot and starts a
 * falling fade. Update steps the running fade each frame until it reaches its end.
 */
using UnityEngine;
using UnityEngine.UI;

public class DOCanvas : MonoBehaviour
{
	[SerializeField] private Image[] images;
	[SerializeField] private Text enter;

	private Color c_full = new Color(1, 1, 1, 1);
	private Color c_fullblack = new Color(0, 0, 0, 1);
	private Color c_alphaBlack = new Color(0, 0, 0, 0);
	private Color c_alpha = new Color(1, 1, 1, 0);

	private float amount;
	/// <summary>
	/// Rate of change of amount per second; its sign sets the direction, so a full fade takes half
	/// a second at the default 2.
	/// </summary>
	private float dir = 2;
	private bool fadingIn;
	private bool isFading;
	public static DOCanvas _DO;

	public void teleport(Vector3 v)
	{
		transform.position = v;
	}

	private void Awake()
	{
		_DO = this;
	}

	private void Update()
	{
		if (isFading)
		{
			fading();
		}
	}

	private void fading()
	{
		// amount is not clamped, but Color.Lerp clamps its factor to 0..1, so overshoot past
		// either end leaves the colours unchanged.
		amount += dir * Time.deltaTime;

		foreach (Image i in images)
		{
			i.color = Color.Lerp(c_alpha, c_full, amount);
		}

		enter.color = Color.Lerp(c_alphaBlack, c_fullblack, amount);

		// A fade stops once amount passes the end it is heading for; reversing mid-fade starts
		// from the current amount, so the reverse is shorter.
		if (fadingIn)
		{
			if (amount >= 1)
			{
				isFading = false;
			}
		}
		else if (!fadingIn && amount <= 0)
		{
			isFading = false;
		}
	}

	public void FadeIn(string s)
	{
		if (SnapShotManager._snap.finalScene == true) // if this is the final door actually
			SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.Outro_Level_Reading_Textbox, 0.5f);
		else if (SnapShotManager._snap.Outside == true) // if in the outside area
			SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.Outside_Reading_Text_Box, 0.5f);
		else if (SnapShotManager._snap.Outside == false) // if in the inside area
			SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.Inside_Reading_Text_Box, 0.5f);

		enter.text = s;
		dir = Mathf.Abs(dir);
		fadingIn = true;
		isFading = true;
		SaveLoad.UpdatePlayerPos();
	}

	public void FadeOut()
	{
		if (SnapShotManager._snap.finalScene == true) // if this is the final door actually
			SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.Outro_Level, 0.5f);
		else if (SnapShotManager._snap.Outside == true) // if in the outside area
			SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.Outside, 0.5f);
		else if (SnapShotManager._snap.Outside == false) // if in the inside area
			SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.Inside, 0.5f);

		dir = Mathf.Abs(dir);
		// Abs then negate makes dir negative whatever its earlier sign.
		dir *= -1;
		fadingIn = false;
		isFading = true;
	}
}
