// Stand-in for Unity's engine services (UnityEngine): time, the device's input, levels, the log, the screen,
// saved preferences, camera and sound. The host sets the device's state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time;

        public static float deltaTime;

        public static float timeScale = 1f;
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        public static Vector3 acceleration;

        // Keys pressed this frame; the player loop clears them at its end.
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static readonly HashSet<string> buttonsHeld = new HashSet<string>();

        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        public static bool GetButton(string buttonName) { return buttonsHeld.Contains(buttonName); }

        public static float GetAxis(string axisName)
        {
            float value;
            axes.TryGetValue(axisName, out value);
            return value;
        }
    }

    public static class Application
    {
        public static string loadedLevelName = string.Empty;

        // The next level's objects are the engine's data: here the old scene goes, but for what DontDestroyOnLoad kept.
        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            foreach (GameObject g in GameObject.scene.ToArray())
            {
                if (!g.transform.root.gameObject.kept)
                {
                    foreach (Component component in g.components)
                    {
                        if (g.active)
                        {
                            PlayerLoop.Call(component, "OnDisable");
                        }
                        PlayerLoop.Call(component, "OnDestroy");
                        component.destroyed = true;
                    }
                    g.destroyed = true;
                    GameObject.scene.Remove(g);
                }
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Screen
    {
        public static int width = 1280;

        public static int height = 720;
    }

    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>();

        public static void SetInt(string key, int value) { values[key] = value; }

        // Writes a key=value line each to PlayerPrefs.txt in the working folder.
        public static void Save()
        {
            File.WriteAllLines("PlayerPrefs.txt", values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        // Perspective: x and y in pixels from the bottom-left, z in units before the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfHeight = (float)Math.Tan(this.fieldOfView * Math.PI / 360) * position.z;
            float halfWidth = halfHeight * Screen.width / Screen.height;
            Vector3 local = new Vector3((position.x / Screen.width * 2 - 1) * halfWidth, (position.y / Screen.height * 2 - 1) * halfHeight, position.z);
            return this.transform.position + this.transform.TransformDirection(local);
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
    }
}
