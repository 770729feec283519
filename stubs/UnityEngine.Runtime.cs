// Stand-in for the rest of the UnityEngine runtime that the scripts call: vectors and colours, Mathf,
// Random, Debug (prints), Application, SystemInfo (this machine's values), PlayerPrefs (kept in a file
// in the working directory), Resources and JsonUtility (over Newtonsoft.Json), WWW.EscapeURL,
// Analytics (prints the event) and Social achievements (prints the report).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using Newtonsoft.Json;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public static Vector3 LerpUnclamped(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * t;
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : value > max ? max : value;
        }

        public static int Min(int a, int b) { return Math.Min(a, b); }
        public static float Floor(float f) { return (float)Math.Floor(f); }
        public static float Round(float f) { return (float)Math.Round(f, MidpointRounding.ToEven); }

        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Clamp(t, 0, 1);
        }

        public static float InverseLerp(float a, float b, float value)
        {
            return a != b ? Clamp((value - a) / (b - a), 0, 1) : 0;
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        // The upper bound is left out, as in Unity.
        public static int Range(int minInclusive, int maxExclusive)
        {
            return maxExclusive <= minInclusive ? minInclusive : random.Next(minInclusive, maxExclusive);
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            // NextDouble is below 1, so the maximum itself is never returned, while Unity's float
            // Range can return it.
            return minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Always false, while Unity gives true in the editor and in development builds.
        /// </summary>
        public static bool isDebugBuild { get { return false; } }

        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }

        public static void LogException(Exception exception)
        {
            Console.WriteLine(exception.GetType().Name + ": " + exception.Message + "\n" + exception.StackTrace);
        }
    }

    public enum RuntimePlatform
    {
        OSXPlayer,
        WindowsPlayer,
        IPhonePlayer,
        Android,
        LinuxPlayer,
        WSAPlayerX86,
        WSAPlayerX64,
        WSAPlayerARM,
        tvOS
    }

    public static class Application
    {
        // Stand-in only: true once Quit has been called; the start ends then.
        public static bool quitRequested { get; private set; }

        public static RuntimePlatform platform
        {
            get
            {
                if (OperatingSystem.IsWindows())
                    return RuntimePlatform.WindowsPlayer;
                // Reports the desktop player of the machine this runs on, whereas Unity reports
                // the platform the game was built for.
                return OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
            }
        }

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            PlayerPrefs.Save();
            quitRequested = true;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("Application.OpenURL: " + url);
        }
    }

    public enum DeviceType
    {
        Desktop
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return RuntimeInformation.OSArchitecture + " PC"; } }
        public static string deviceName { get { return Environment.MachineName; } }
        public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
        public static DeviceType deviceType { get { return DeviceType.Desktop; } }

        public static string deviceUniqueIdentifier
        {
            get { return File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName; }
        }
    }

    public class WWW
    {
        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }
    }

    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.json";
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(FileName) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FileName)) : new Dictionary<string, string>();
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            // A value saved with SetFloat, such as "1.5", makes int.Parse throw here, whereas
            // Unity's GetInt gives the default for a key of another type.
            return Values.TryGetValue(key, out string value) ? int.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value.ToString(CultureInfo.InvariantCulture);
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            return Values.TryGetValue(key, out string value) ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            Values[key] = value.ToString("R", CultureInfo.InvariantCulture);
        }

        public static void Save()
        {
            File.WriteAllText(FileName, JsonConvert.SerializeObject(Values, Formatting.Indented));
        }

        public static void DeleteAll()
        {
            values = new Dictionary<string, string>();
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    public static class Resources
    {
        // Reads Resources/NAME.json beside the program.
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file))
                return null;
            // Only text assets from .json files load; for any other T the cast gives null, whereas
            // Unity loads any asset type.
            return new TextAsset(File.ReadAllText(file)) { name = path } as T;
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            JsonConvert.PopulateObject(json, objectToOverwrite, new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace });
        }
    }

    public static class Social
    {
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            // The callback is never called, so code that waits for the report's result never gets
            // one.
            Console.WriteLine("Social.ReportProgress: " + achievementID + " " + progress.ToString(CultureInfo.InvariantCulture) + "%");
        }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            List<string> values = new List<string>();
            foreach (KeyValuePair<string, object> pair in eventData)
                values.Add(pair.Key + "=" + pair.Value);
            Console.WriteLine("Analytics: " + customEventName + " " + string.Join(" ", values));
        }
    }
}
