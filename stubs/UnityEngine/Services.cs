// Stand-in for Unity's storage, assets and services: PlayerPrefs in a file, JsonUtility, Resources
// and streaming assets read from the output folder; Analytics, the Java side and OpenURL only print.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "RayTrace");
        public static string identifier = "com.DefaultCompany.RayTrace";
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
        /// <summary>
        /// Only logs the URL, unlike Unity, which opens it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    /// <summary>Kept in PlayerPrefs.json under persistentDataPath, written on every change.</summary>
    public static class PlayerPrefs
    {
        static string _file;
        static Dictionary<string, string> _values;

        static Dictionary<string, string> Values
        {
            get
            {
                var file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (file == _file) return _values;
                _file = file;
                return _values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
            }
        }

        static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_file));
            File.WriteAllText(_file, JsonSerializer.Serialize(_values));
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            // Every set writes the file at once, unlike Unity, which saves on quit or on
            // PlayerPrefs.Save.
            Save();
        }

        public static int GetInt(string key, int defaultValue = 0) { return int.Parse(GetString(key, defaultValue.ToString())); }
        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
    }

    /// <summary>Unity's rules: public fields only, no properties.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { FieldsOnly } }
        };

        static void FieldsOnly(JsonTypeInfo type)
        {
            // Non-public fields marked SerializeField are left out here, unlike Unity's
            // JsonUtility, which serializes them.
            if (type.Kind != JsonTypeInfoKind.Object) return;
            for (var i = type.Properties.Count - 1; i >= 0; i--)
                if (type.Properties[i].AttributeProvider is PropertyInfo) type.Properties.RemoveAt(i);
        }

        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), Options); }
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, Options); }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    /// <summary>The Resources folder holds the game's JSON text assets.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            // Only a .json file is found, and any T other than TextAsset throws
            // InvalidCastException, unlike Unity, which loads any asset type and returns null for
            // a wrong one.
            return File.Exists(file) ? (T)(Object)new TextAsset(File.ReadAllText(file)) { name = path } : null;
        }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object { }

    public class Material : Object { }

    /// <summary>Reads a local file at once; a PNG gives a texture of its size.</summary>
    public class WWW
    {
        public string error;
        public Texture2D texture;
        /// <summary>
        /// Always done, unlike Unity's WWW, which downloads the URL asynchronously; here the URL is
        /// read as a local file path.
        /// </summary>
        public bool isDone { get { return true; } }

        public WWW(string url)
        {
            try
            {
                var bytes = File.ReadAllBytes(url);
                if (bytes.Length > 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G')
                    texture = new Texture2D(BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(20)));
            }
            catch (IOException e)
            {
                error = e.Message;
            }
        }
    }

    /// <summary>The Java side is not here: each call prints its class, method and arguments.</summary>
    public class AndroidJavaObject
    {
        readonly string _className;

        public AndroidJavaObject(string className, params object[] args) { _className = className; }

        public void CallStatic(string methodName, params object[] args)
        {
            // Only prints the call, unlike Unity, which invokes the static Java method.
            Debug.Log("Java " + _className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }
    }

    public enum TextAnchor
    {
        MiddleCenter = 4
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    /// <summary>Labels of the current frame, for the host's screen.</summary>
    public static class GUI
    {
        public static readonly List<KeyValuePair<Rect, string>> Labels = new List<KeyValuePair<Rect, string>>();
        /// <summary>
        /// The style is ignored and nothing is drawn, unlike Unity, which draws the label.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) { Labels.Add(new KeyValuePair<Rect, string>(position, text)); }
    }

    /// <summary>Editor drawing: nothing is drawn.</summary>
    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public static class Social
    {
        public static ISocialPlatform Active { get; set; }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform { }
}

namespace UnityEngine.Analytics
{
    /// <summary>No analytics service: each event prints its name and arguments.</summary>
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData = null)
        {
            Debug.Log("Analytics " + customEventName + (eventData == null ? "" : " " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value))));
        }
    }
}
