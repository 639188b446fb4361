// Stand-in for Unity's UI, pointer events, audio mixer and scene manager (UnityEngine.UI,
// UnityEngine.EventSystems, UnityEngine.Audio, UnityEngine.SceneManagement). State only: nothing is
// drawn, heard or read from a scene file.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.UI
{
    /// <summary>A UI element; its cross-fades apply at once to its CanvasRenderer.</summary>
    public class Graphic : Behaviour
    {
        public Color color = Color.white;

        public CanvasRenderer canvasRenderer => GetComponent<CanvasRenderer>();

        internal override void OnAdded()
        {
            if (GetComponent<CanvasRenderer>() == null)
                gameObject.AddComponent<CanvasRenderer>();
        }

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => canvasRenderer.SetAlpha(alpha);

        public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
        {
            if (!useAlpha)
                targetColor.a = canvasRenderer.GetColor().a;
            canvasRenderer.SetColor(targetColor);
        }
    }

    public class Image : Graphic { }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class GraphicRaycaster : Behaviour { }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
}

namespace UnityEngine.Audio
{
    /// <summary>A mixer with exposed parameters; its current snapshot is the last one transitioned to.</summary>
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> defaults, values;

        public AudioMixerSnapshot currentSnapshot { get; internal set; }

        public AudioMixer(Dictionary<string, float> exposed)
        {
            defaults = new Dictionary<string, float>(exposed);
            values = new Dictionary<string, float>(exposed);
        }

        public bool SetFloat(string name, float value)
        {
            if (!values.ContainsKey(name))
                return false;
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);

        public bool ClearFloat(string name)
        {
            if (!defaults.ContainsKey(name))
                return false;
            values[name] = defaults[name];
            return true;
        }
    }

    public class AudioMixerGroup : Object
    {
        public AudioMixer audioMixer;
    }

    public class AudioMixerSnapshot : Object
    {
        public AudioMixer audioMixer;

        /// <summary>
        /// Only the current snapshot changes, and at once. timeToReach is ignored and no parameter
        /// value moves, whereas Unity blends the mixer's parameters toward the snapshot over that
        /// time.
        /// </summary>
        public void TransitionTo(float timeToReach) { audioMixer.currentSnapshot = this; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex => SceneManager.buildList.IndexOf(name);
        public bool isLoaded => name != null && SceneManager.loaded.Contains(name);

        public static bool operator ==(Scene a, Scene b) => a.name == b.name;
        public static bool operator !=(Scene a, Scene b) => a.name != b.name;
        public override bool Equals(object o) => o is Scene s && s == this;
        public override int GetHashCode() => name?.GetHashCode() ?? 0;
    }

    public class AsyncOperation { }

    /// <summary>Records which scenes are loaded and active; loading builds nothing.</summary>
    public class SceneManager
    {
        internal static List<string> buildList = new List<string>();
        internal static readonly List<string> loaded = new List<string>();
        static string active;

        internal static void Reset()
        {
            buildList = new List<string>();
            loaded.Clear();
            active = null;
        }

        internal static void SetBuildList(string[] names)
        {
            Reset();
            buildList = names.ToList();
            if (names.Length > 0)
                LoadScene(names[0]);
        }

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);

        /// <summary>
        /// The load completes within this call, unlike Unity, which finishes it at the next frame.
        /// An additive load of a scene already loaded adds nothing here, where Unity would load a
        /// second copy.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (!buildList.Contains(sceneName))
                throw new ArgumentException("Scene '" + sceneName + "' is not in the build list");
            if (mode == LoadSceneMode.Single)
            {
                loaded.Clear();
                active = sceneName;
            }
            if (!loaded.Contains(sceneName))
                loaded.Add(sceneName);
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            loaded.Remove(sceneName);
            return new AsyncOperation();
        }

        public static Scene GetSceneByName(string name) => new Scene { name = name };
        public static Scene GetActiveScene() => new Scene { name = active };
        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded)
                return false;
            active = scene.name;
            return true;
        }
    }
}
