/*
 * Sets the Intro audio snapshot at start. The first trigger entry, from any collider, turns the
 * collider off and runs ZoomIn. Over 3 seconds ZoomIn lerps the main camera from CameraBounds' max
 * zoom to its default while moving to the Outside snapshot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ColourFade : MonoBehaviour
{
    bool zoomed;

    [SerializeField]
    Collider2D col;

    float playerMaxHeight = -9999f;

    WaitForFixedUpdate wfu = new WaitForFixedUpdate();
    // Start is called before the first frame update
    void Start()
    {
        SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.Intro, 0f);
    }

    void OnTriggerEnter2D(Collider2D c)
    {
        if (!zoomed)
        {
            col.enabled = false;
            zoomed = true;

            StartCoroutine(ZoomIn(3f));

        }
    }

   
    IEnumerator ZoomIn(float t)
    {
        float tmax = t;
        SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.Outside, t);

        while (t > 0)
        {
            float amount = 1 - (1 / tmax) * t;
            Camera.main.orthographicSize = Mathf.Lerp(CameraBounds._CB.GetMaxZoom(), CameraBounds._CB.GetDefaultZoom(), amount);
            t -= Time.deltaTime;       

            yield return wfu;
        }
        // Snaps to the exact default, because the loop ends once t drops to zero or below.
        Camera.main.orthographicSize = CameraBounds._CB.GetDefaultZoom();
    }
}
