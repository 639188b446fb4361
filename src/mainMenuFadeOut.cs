/*
 * Fades a white image from clear to opaque and then loads a scene: introLevel for a new game or
 * MainLevel for a loaded one. The called flag lets only the first request through, so repeated
 * clicks or confirms start a single fade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class mainMenuFadeOut : MonoBehaviour {

    [SerializeField]
    private Image img;
    private Color whitefull = new Color(1, 1, 1, 1);
    private Color whiteNone = new Color(1, 1, 1, 0);

    private WaitForFixedUpdate wfu = new WaitForFixedUpdate();

    private float fadeTimeout = 2;

    private bool called = false;

    public void LoadGame()
    {
        if (!called)
        {
            called = true;
            // Set before the fade, so the flag is already in place when MainLevel loads.
            SaveLoad.dataLoadRequest = true;

            StartCoroutine(FadeIt(fadeTimeout, "MainLevel"));
        }
    }

    public void NewGame()
    {
        if (!called)
        {
            called = true;

            StartCoroutine(FadeIt(fadeTimeout, "introLevel"));
        }
    }

    IEnumerator FadeIt(float t, string level)
    {
        GetComponent<GraphicRaycaster>().enabled = true;
        float tmax = t;
        while(t > 0)
        {
            // amount = 1 - t / tmax rises from 0 toward 1. With the default 2 s, t = 1.5 gives
            // 0.25 and t = 0.5 gives 0.75.
            float amount = 1 - (1 / tmax) * t;
            img.color = Color.Lerp(whiteNone, whitefull, amount);
            t -= Time.deltaTime;
            yield return wfu;
        }

        SceneManager.LoadScene(level);
    }
}
