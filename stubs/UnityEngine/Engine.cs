// A plain stand-in for the Unity engine: the frame loop with its trigger contacts, the engine's services and
// scene loading, with only the members that the game's scripts and its example use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// What the engine does each frame, which the player calls.
    /// </summary>
    public static class Engine
    {
        internal static readonly HashSet<(CircleCollider2D, CircleCollider2D)> contacts = new HashSet<(CircleCollider2D, CircleCollider2D)>();

        /// <summary>
        /// Plays one frame: Start on scripts that have not started, the trigger messages of colliders that
        /// begin or end touching, then Update and LateUpdate, each on the scripts of shown objects.
        /// </summary>
        public static void PlayFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>().Where(s => !s.started))
            {
                script.started = true;
                Send(script, "Start");
            }

            EndContacts();
            CircleCollider2D[] colliders = Object.FindObjectsOfType<CircleCollider2D>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    if (Touching(colliders[i], colliders[j]) && contacts.Add((colliders[i], colliders[j])))
                    {
                        Trigger("OnTriggerEnter2D", colliders[i], colliders[j]);
                    }
                }
            }

            foreach (string message in new[] { "Update", "LateUpdate" })
            {
                foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>())
                {
                    Send(script, message);
                }
            }
        }

        /// <summary>
        /// Ends the contacts of colliders that are hidden or no longer overlap.
        /// </summary>
        internal static void EndContacts()
        {
            foreach ((CircleCollider2D a, CircleCollider2D b) in contacts.Where(c => !Touching(c.Item1, c.Item2)).ToList())
            {
                if (contacts.Remove((a, b)))
                {
                    Trigger("OnTriggerExit2D", a, b);
                }
            }
        }

        static bool Touching(CircleCollider2D a, CircleCollider2D b)
        {
            float dx = a.transform.position.x - b.transform.position.x;
            float dy = a.transform.position.y - b.transform.position.y;
            return a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy && dx * dx + dy * dy < (a.radius + b.radius) * (a.radius + b.radius);
        }

        static void Trigger(string message, Collider2D a, Collider2D b)
        {
            a.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(script => Send(script, message, b));
            b.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(script => Send(script, message, a));
        }

        /// <summary>
        /// Calls a script's message method by name, public or not, as Unity does.
        /// </summary>
        static void Send(MonoBehaviour script, string message, params object[] arguments)
        {
            script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, arguments);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0;
        }

        /// <summary>
        /// Holds an axis at a value from -1 to 1, as a held key or stick does, until it is set again.
        /// </summary>
        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = Math.Clamp(value, -1, 1);
        }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        /// <summary>
        /// A whole number from min up to, but not including, max.
        /// </summary>
        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Mathf
    {
        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f);
        }
    }

    /// <summary>
    /// Saved values, kept as one key=value a line in PlayerPrefs.txt in the working folder, so they outlast the program.
    /// </summary>
    public static class PlayerPrefs
    {
        const string path = "PlayerPrefs.txt";

        public static int GetInt(string key, int defaultValue)
        {
            return Load().TryGetValue(key, out string value) ? int.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, string> values = Load();
            values[key] = value.ToString(CultureInfo.InvariantCulture);
            File.WriteAllLines(path, values.Select(pair => pair.Key + "=" + pair.Value));
        }

        static Dictionary<string, string> Load()
        {
            return File.Exists(path) ? File.ReadAllLines(path).Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1]) : new Dictionary<string, string>();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

        /// <summary>
        /// Hands the engine the code that builds a scene under its name, in place of the scene file.
        /// </summary>
        public static void AddScene(string sceneName, Action build)
        {
            builders[sceneName] = build;
        }

        /// <summary>
        /// Drops every object of the playing scene and builds the named one anew, so every script starts over.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            GameObject.scene.Clear();
            Engine.contacts.Clear();
            builders[sceneName]();
        }
    }
}
