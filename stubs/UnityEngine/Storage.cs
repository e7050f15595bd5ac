// Stand-in for the Unity engine: PlayerPrefs (kept in PlayerPrefs.json beside the program), JsonUtility (public
// fields, handed on to System.Text.Json) and Resources (the game's Resources folder, copied beside the program:
// NAME.png is a Sprite; NAME.json holds a ScriptableObject, {"type": class, fields...}, or a prefab,
// {"components": [classes...]}).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
        static Dictionary<string, string> values;

        static Dictionary<string, string> prefs => values ??= File.Exists(file)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file))
            : new Dictionary<string, string>();

        public static string GetString(string key, string defaultValue) => prefs.TryGetValue(key, out string value) ? value : defaultValue;
        public static void SetString(string key, string value) => prefs[key] = value;
        /// <summary>
        /// In Unity, a key written by SetString gives defaultValue from GetInt; here one shared
        /// string table is parsed, so such a key parses or throws.
        /// </summary>
        public static int GetInt(string key, int defaultValue) => prefs.TryGetValue(key, out string value) ? int.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value.ToString(CultureInfo.InvariantCulture);
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void DeleteAll() => prefs.Clear();
        public static void Save() => File.WriteAllText(file, JsonSerializer.Serialize(prefs));
    }

    public static class JsonUtility
    {
        internal static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        /// <summary>
        /// System.Text.Json also writes public properties, which Unity's JsonUtility skips, as it
        /// reads only fields.
        /// </summary>
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => string.IsNullOrEmpty(json) ? default : JsonSerializer.Deserialize<T>(json, options);
    }

    public static class Resources
    {
        static readonly string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        // A prefab's own component of type T, or the asset itself; null when there is no such resource.
        public static T Load<T>(string path) where T : Object
        {
            if (!assets.TryGetValue(path, out Object asset))
                assets[path] = asset = read(path);
            return asset is GameObject prefab && !(prefab is T) ? prefab.GetComponent<T>() : asset as T;
        }

        static Object read(string path)
        {
            string file = Directory.GetFiles(folder, path + ".*").FirstOrDefault();
            if (file == null)
                return null;
            if (file.EndsWith(".png"))
                return new Sprite { name = path };
            JsonElement json = JsonDocument.Parse(File.ReadAllText(file)).RootElement;
            if (!json.TryGetProperty("components", out JsonElement components))
            {
                var asset = (Object)json.Deserialize(Type.GetType(json.GetProperty("type").GetString()), JsonUtility.options);
                asset.name = path;
                return asset;
            }
            var go = new GameObject(path, typeof(Transform), false);
            foreach (JsonElement component in components.EnumerateArray())
                go.AddComponent(Type.GetType(component.GetString()));
            return go;
        }
    }
}
