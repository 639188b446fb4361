using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The full-screen fade: to black, a scene change while black, then back.
/// </summary>
public class FadeCanvas : MonoBehaviour
{
    public static FadeCanvas _FC;

    enum SceneChanges { LoadDoor, UnloadDoor, LoadMain }

    [SerializeField]
    private Image img;
    [SerializeField]
    private float fadeTime = 0.65f;

    private string doorScene;
    private Color black = new Color(0, 0, 0, 1);
    private Color clear = new Color(0, 0, 0, 0);

    WaitForFixedUpdate wfu = new WaitForFixedUpdate();

    private void Awake()
    {
        _FC = this;
    }

    /// <summary>
    /// Keeps the name of the interior that the next FadeOut loads and FadeOutFromMain unloads.
    /// </summary>
    public void SetDoorSettings(string scene)
    {
        doorScene = scene;
    }

    public void FadeOut()
    {
        StartCoroutine(Fade(SceneChanges.LoadDoor));
    }

    public void FadeOutFromMain()
    {
        StartCoroutine(Fade(SceneChanges.UnloadDoor));
    }

    public void FadeOutIntro()
    {
        StartCoroutine(Fade(SceneChanges.LoadMain));
    }

    IEnumerator Fade(SceneChanges change)
    {
        // t runs from fadeTime down to -fadeTime; the screen is black at 0, where the scene changes.
        float t = fadeTime;
        bool changed = false;
        while (t > -fadeTime)
        {
            img.color = Color.Lerp(clear, black, 1 - Mathf.Abs(t) / fadeTime);
            if (t <= 0 && !changed)
            {
                changed = true;
                ChangeScene(change);
            }
            t -= Time.deltaTime;
            yield return wfu;
        }
        img.color = clear;
    }

    void ChangeScene(SceneChanges change)
    {
        switch (change)
        {
            case SceneChanges.LoadDoor:
                SceneManager.LoadScene(doorScene, LoadSceneMode.Additive);
                break;
            case SceneChanges.UnloadDoor:
                SceneManager.UnloadSceneAsync(doorScene);
                break;
            case SceneChanges.LoadMain:
                SceneManager.LoadScene("MainLevel");
                break;
        }
    }
}
