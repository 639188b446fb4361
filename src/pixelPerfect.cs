/*
 * Sets the main camera's orthographic size from a 480×270 reference and PIXELS_TO_UNITS.
 */
using UnityEngine;

public class pixelPerfect : MonoBehaviour {

    public int PIXELS_TO_UNITS;  
	void Start () {
        float snes_width = 480;
        float snes_height = 270;
        float snes_aspect = snes_width / snes_height;
        float device_aspect = (float)Screen.width / Screen.height;

        if (device_aspect >= snes_aspect)
        {
            Camera.main.orthographicSize = snes_height / 1 / PIXELS_TO_UNITS;
        }
        else
        {
            // Narrower screens get a size scaled up by the aspect ratio so the reference width
            // still fits; a 4:3 screen gives 1.78 / 1.33 ≈ 1.33 times.
            float differenceInSize = snes_aspect / device_aspect;
            Camera.main.orthographicSize = snes_height / 1 / PIXELS_TO_UNITS * differenceInSize;
        }

    }

}
