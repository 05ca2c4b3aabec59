// Stand-in for the Unity engine: input, time, screen, camera, application, log, saved settings and
// audio, with only the members that the scripts and the host call. There is no sound device, no
// browser and no screen: audio plays nothing, OpenURL prints the address.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { None, Escape }

    /// <summary>The host sets the pointer and keys for each frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool multiTouchEnabled = true;
        public static bool buttonDown, button, buttonUp;
        public static KeyCode keyDown;

        public static bool GetMouseButtonDown(int b) { return b == 0 && buttonDown; }
        public static bool GetMouseButton(int b) { return b == 0 && button; }
        public static bool GetMouseButtonUp(int b) { return b == 0 && buttonUp; }
        public static bool GetKeyDown(KeyCode key) { return key == keyDown; }

        public static void Release()
        {
            buttonDown = button = buttonUp = false;
            keyDown = KeyCode.None;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>Scaled time since the start.</summary>
        public static float time;
        /// <summary>One frame of 1/60 s, scaled.</summary>
        public static float deltaTime { get { return timeScale / 60f; } }
    }

    public static class Screen
    {
        public static int width = 1080, height = 1920;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>The camera tagged MainCamera.</summary>
        public static Camera main
        {
            get { GameObject g = GameObject.FindWithTag("MainCamera"); return g == null ? null : g.GetComponent<Camera>(); }
        }

        /// <summary>Orthographic: the screen's height spans twice orthographicSize.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = 2 * orthographicSize / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
        }
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    /// <summary>Kept in the file that the host names, a "key=value" line each.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static string path;

        public static void Load(string file)
        {
            path = file;
            values.Clear();
            if (!File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file))
            {
                int eq = line.LastIndexOf('=');
                if (eq > 0) values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1));
            }
        }

        public static void Save()
        {
            if (path != null) File.WriteAllLines(path, values.Select(v => v.Key + "=" + v.Value));
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static int GetInt(string key) { return values.TryGetValue(key, out int v) ? v : 0; }
        public static void SetInt(string key, int value) { values[key] = value; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }
}
