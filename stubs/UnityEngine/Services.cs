// Stands in for Unity's static services: Debug (to standard error), Time (game time advanced by
// Engine.Frame), Application, Input (keys pressed by the host), PlayerPrefs (in memory; the host
// loads and saves them in a file), Resources (blank assets; no asset files ship), Random, Screen and
// SleepTimeout.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message ?? "Null");
        }

        public static void LogWarning(object message)
        {
            Console.Error.WriteLine("Warning: " + (message ?? "Null"));
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + (message ?? "Null"));
        }
    }

    public static class Time
    {
        /// <summary>
        /// Game time at the start of this frame, in seconds.
        /// </summary>
        public static float time
        {
            get { return (float)Engine.time; }
        }

        /// <summary>
        /// One frame's step: 1 / Application.targetFrameRate.
        /// </summary>
        public static float deltaTime
        {
            get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30); }
        }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = 30;

        public static string identifier
        {
            get { return "com.example.sutda"; }
        }

        public static string persistentDataPath
        {
            get { return Folder("persistent"); }
        }

        public static string streamingAssetsPath
        {
            get { return Folder("streaming"); }
        }

        static string Folder(string name)
        {
            string path = Path.Combine(Path.GetTempPath(), "sutda-player", name);
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// Prints "OpenURL address" to standard output and records it in Engine.OpenedUrls.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
            lock (Engine.OpenedUrls)
            {
                Engine.OpenedUrls.Add(url);
            }
        }

        /// <summary>
        /// Sets Engine.QuitRequested; the host ends the program with Engine.Quit, which sends
        /// OnApplicationQuit as Unity does when the application ends.
        /// </summary>
        public static void Quit()
        {
            Engine.QuitRequested = true;
        }
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.KeyDown(key);
        }

        public static bool GetKey(KeyCode key)
        {
            return Engine.KeyDown(key);
        }

        public static void ResetInputAxes()
        {
            Engine.ClearKeys();
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static void SetInt(string key, int value)
        {
            lock (ints)
            {
                ints[key] = value;
            }
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            lock (ints)
            {
                return ints.TryGetValue(key, out int value) ? value : defaultValue;
            }
        }

        public static bool HasKey(string key)
        {
            lock (ints)
            {
                return ints.ContainsKey(key);
            }
        }

        public static void DeleteKey(string key)
        {
            lock (ints)
            {
                ints.Remove(key);
            }
        }

        internal static void Clear()
        {
            lock (ints)
            {
                ints.Clear();
            }
        }

        // The file in Application.persistentDataPath that keeps them between runs of the Player, one
        // "key=value" a line.
        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        /// <summary>
        /// Writes every key to the file, as a device keeps them when the application ends.
        /// </summary>
        public static void Save()
        {
            lock (ints)
            {
                List<string> lines = new List<string>();
                foreach (KeyValuePair<string, int> pair in ints)
                {
                    lines.Add(pair.Key + "=" + pair.Value);
                }
                File.WriteAllLines(FilePath, lines);
            }
        }

        /// <summary>
        /// Not a Unity API: the host reads the keys an earlier run saved, when it starts.
        /// </summary>
        public static void Load()
        {
            if (!File.Exists(FilePath))
            {
                return;
            }
            lock (ints)
            {
                foreach (string line in File.ReadAllLines(FilePath))
                {
                    int equals = line.LastIndexOf('=');
                    ints[line.Substring(0, equals)] = int.Parse(line.Substring(equals + 1));
                }
            }
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>
        /// The only caller reads text files, so this gives a blank TextAsset.
        /// </summary>
        public static Object Load(string path)
        {
            return Load<TextAsset>(path);
        }

        /// <summary>
        /// A blank asset of type T named after the path's last part; the same one for the same path.
        /// A component type comes on a prefab object of its own.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            string key = typeof(T).FullName + ":" + path;
            lock (loaded)
            {
                if (loaded.TryGetValue(key, out Object found) && found)
                {
                    return (T)found;
                }
            }
            string name = path.Substring(path.LastIndexOf('/') + 1);
            Object asset;
            if (typeof(Component).IsAssignableFrom(typeof(T)))
            {
                asset = (Object)Engine.AddComponent(Engine.CreatePrefab(name), typeof(T), 0);
            }
            else if (typeof(T) == typeof(GameObject))
            {
                asset = Engine.CreatePrefab(name);
            }
            else
            {
                asset = (Object)Activator.CreateInstance(typeof(T), true);
                asset.name = name;
            }
            lock (loaded)
            {
                loaded[key] = asset;
            }
            return (T)asset;
        }

        internal static void Clear()
        {
            lock (loaded)
            {
                loaded.Clear();
            }
        }
    }

    public static class Random
    {
        /// <summary>
        /// An integer from min up to but not including max (min when max is not above it).
        /// </summary>
        public static int Range(int min, int max)
        {
            return max > min ? System.Random.Shared.Next(min, max) : min;
        }

        public static int RandomRange(int min, int max)
        {
            return Range(min, max);
        }
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }
}
