// Stand-in for Unity's engine services (UnityEngine): time, input, GUI buttons, screen, settings,
// logging and attributes. Not the engine: the values come from Host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        static float scale = 1f;

        public static float deltaTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeScale { get => scale; set => scale = value; }

        internal static void Advance(float step)
        {
            realtimeSinceStartup += step;
            deltaTime = step * scale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            scale = 1f;
            deltaTime = time = realtimeSinceStartup = 0f;
            fixedDeltaTime = 0.02f;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    /// <summary>Waits the given seconds of scaled game time.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Polled each frame; the coroutine goes on once keepWaiting is false.</summary>
    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public static class Input
    {
        public static bool GetButtonDown(string buttonName) => Host.down.Contains(buttonName);
        public static float GetAxis(string axisName) => Host.axes.TryGetValue(axisName, out float v) ? v : 0f;
        public static bool anyKeyDown => Host.down.Count > 0;
    }

    public static class GUI
    {
        public static bool Button(Rect position, string text) => Host.guiClick == text;
    }

    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
    }

    public static class QualitySettings
    {
        static int level = 5;

        public static int GetQualityLevel() => level;
        public static void SetQualityLevel(int index) { level = index; }
    }

    public static class Physics2D
    {
        internal static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            var pair = (Math.Min(layer1, layer2), Math.Max(layer1, layer2));
            if (ignore)
                ignored.Add(pair);
            else
                ignored.Remove(pair);
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2) => ignored.Contains((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));
    }

    public static class LayerMask
    {
        static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
        internal static readonly List<string> userLayers = new List<string>();

        /// <summary>Built-in layers keep Unity's numbers; each new name is given the next user layer, from 8.</summary>
        public static int NameToLayer(string layerName)
        {
            int i = Array.IndexOf(builtIn, layerName);
            if (i >= 0)
                return i;
            if (!userLayers.Contains(layerName))
                userLayers.Add(layerName);
            return 8 + userLayers.IndexOf(layerName);
        }
    }

    public static class Application
    {
        /// <summary>A folder that exists; Host.SetDataFolder points it elsewhere.</summary>
        public static string persistentDataPath { get; internal set; } =
            System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "persistent-data")).FullName;

        public static void Quit() { Host.QuitRequested = true; }
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Log.Add(message?.ToString());
        public static void LogErrorFormat(string format, params object[] args) => Host.Log.Add("Error: " + string.Format(format, args));
    }

    public class PropertyAttribute : Attribute
    {
        public int order { get; set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    public sealed class HeaderAttribute : PropertyAttribute
    {
        public HeaderAttribute(string header) { }
    }

    public sealed class RangeAttribute : PropertyAttribute
    {
        public RangeAttribute(float min, float max) { }
    }
}
