// Stand-in for Unity's platform services: the simulated clock, a fixed-size screen, touches set by
// the host, Application (version, data path, OpenURL and Quit printed and recorded), PlayerPrefs kept
// in a file under Application.persistentDataPath, and Debug writing to standard output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        internal static double timeAsDouble;

        /// <summary>
        /// Fixed at 0.02 s on every frame in this stub, unlike Unity, where deltaTime is the
        /// measured time of the last frame.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float time => (float)timeAsDouble;
    }

    public static class Screen
    {
        /// <summary>
        /// Width and height are fixed at 1920 by 1080 here, whereas Unity reports the size of the
        /// actual screen or window.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
        /// <summary>
        /// Only stored here; in Unity, setting it changes whether the device screen dims.
        /// </summary>
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly List<Touch> current = new List<Touch>();

        public static int touchCount => current.Count;
        public static Touch[] touches => current.ToArray();

        public static Touch GetTouch(int index)
        {
            return current[index];
        }

        /// <summary>
        /// Host call: puts a finger on the screen, moves it or lifts it for the next frame.
        /// </summary>
        public static void SetTouch(int fingerId, Vector2 position, TouchPhase phase)
        {
            int i = current.FindIndex(t => t.fingerId == fingerId);
            Vector2 delta = i >= 0 ? position - current[i].position : Vector2.zero;
            Touch touch = new Touch { fingerId = fingerId, position = position, deltaPosition = delta, phase = phase };
            if (i >= 0)
            {
                current[i] = touch;
            }
            else
            {
                current.Add(touch);
            }
        }

        internal static void EndFrame()
        {
            current.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
            for (int i = 0; i < current.Count; i++)
            {
                current[i] = new Touch { fingerId = current[i].fingerId, position = current[i].position, phase = TouchPhase.Stationary };
            }
        }

        internal static void Clear()
        {
            current.Clear();
        }
    }

    public static class Application
    {
        public static string version { get; set; } = "1.0.0";
        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "game-data");
        public static string installerName { get; set; } = "";
        public static List<string> OpenedURLs { get; } = new List<string>();
        public static bool QuitCalled { get; internal set; }

        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL: " + url);
            OpenedURLs.Add(url);
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            QuitCalled = true;
        }
    }

    /// <summary>
    /// Kept as JSON in PlayerPrefs.json under the data path, written on every change.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;
        static string loadedFrom;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, JsonElement>();
                }
                return values;
            }
        }

        static void Set(string key, object value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        }

        public static void SetInt(string key, int value) => Set(key, value);

        public static void SetString(string key, string value) => Set(key, value);
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Console.WriteLine(format, args);
        }

        public static void LogException(Exception exception)
        {
            Console.WriteLine("Exception: " + exception);
        }
    }

    public class AsyncOperation
    {
        /// <summary>
        /// Always true in this stub, so every operation counts as finished at once; in Unity isDone
        /// turns true only when the operation has completed.
        /// </summary>
        public virtual bool isDone => true;

        internal virtual void WaitForCompletion()
        {
        }
    }
}
