// Stand-in for Unity's Resources, TextAsset and JsonUtility: assets read from <app>/Resources (engine stub; see README).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> _cache = new Dictionary<string, Object>();

        // Unity's serialization: public and [SerializeField] fields; asset references as their names.
        internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldResolver(),
            Converters = { new AssetNameConverter() }
        };

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        internal static void ClearCache() => _cache.Clear();

        private static Object Load(string path, Type type)
        {
            var key = type.Name + "|" + path;
            if (!_cache.TryGetValue(key, out var asset))
            {
                asset = LoadFile(path, type);
                if (asset != null)
                {
                    _cache[key] = asset;
                }
            }
            return asset;
        }

        private static Object LoadFile(string path, Type type)
        {
            var full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            var dir = Path.GetDirectoryName(full);
            var name = Path.GetFileName(full);
            var files = Directory.Exists(dir)
                ? Directory.GetFiles(dir).Where(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase)).OrderBy(f => f).ToList()
                : new List<string>();
            string Pick(params string[] extensions) => files.FirstOrDefault(f => extensions.Length == 0 || extensions.Contains(Path.GetExtension(f).ToLowerInvariant()));
            if (type == typeof(GameObject))
            {
                // A prefab file only has to exist: the stub returns an empty GameObject named
                // after it and reads none of the file, unlike Unity, which loads the prefab's
                // objects and components.
                return Pick(".prefab") == null ? null : Prefab(name);
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                // A .json or .asset file is read as JSON onto a new instance, while Unity's .asset
                // files are not JSON.
                var file = Pick(".json", ".asset");
                return file == null ? null : ScriptableObject.Create(type, so =>
                {
                    so.name = name;
                    JsonConvert.PopulateObject(File.ReadAllText(file), so, Settings);
                });
            }
            if (Pick() == null)
            {
                return null;
            }
            // Only TextAsset gets the file's bytes; a Sprite, Texture or AudioClip is a blank 100
            // by 100 texture or an empty clip whatever the file holds, and other types give null,
            // unlike Unity, which imports the real asset.
            return type == typeof(TextAsset) ? new TextAsset(File.ReadAllBytes(Pick())) { name = name } : Placeholder(type, name);
        }

        // A prefab asset: not part of the scene, so it never runs; its copies are live.
        private static GameObject Prefab(string name)
        {
            var go = new GameObject(name) { _isAsset = true };
            EngineHost._objects.Remove(go);
            return go;
        }

        private static Object Placeholder(Type type, string name)
        {
            Object asset;
            if (type == typeof(Sprite))
            {
                asset = Sprite.Create(new Texture2D(100, 100) { name = name }, new Rect(0f, 0f, 100f, 100f), new Vector2(0.5f, 0.5f));
            }
            else if (typeof(Texture).IsAssignableFrom(type))
            {
                asset = new Texture2D(100, 100);
            }
            else if (type == typeof(AudioClip))
            {
                asset = new AudioClip();
            }
            else
            {
                return null;
            }
            asset.name = name;
            return asset;
        }

        private class FieldResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var members = new List<MemberInfo>();
                for (var t = objectType; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
                {
                    // A base field hidden by a derived one of the same name is left out.
                    members.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && members.All(m => m.Name != f.Name)).ToList());
                }
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                property.Readable = property.Writable = true;
                return property;
            }
        }

        private class AssetNameConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType) => typeof(Object).IsAssignableFrom(objectType);

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => writer.WriteValue(((Object)value)?.name);

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                if (reader.TokenType != JsonToken.String)
                {
                    reader.Skip();
                    return null;
                }
                var name = (string)reader.Value;
                if (objectType == typeof(GameObject))
                {
                    return Load(name, objectType) ?? Prefab(name);
                }
                if (typeof(ScriptableObject).IsAssignableFrom(objectType))
                {
                    return Load(name, objectType);
                }
                var key = objectType.Name + "|#" + name;
                if (!_cache.TryGetValue(key, out var asset))
                {
                    _cache[key] = asset = Placeholder(objectType, name);
                }
                return asset;
            }
        }
    }

    public class TextAsset : Object
    {
        private readonly byte[] _bytes;

        internal TextAsset(byte[] bytes)
        {
            _bytes = bytes;
        }

        public string text => new UTF8Encoding(false).GetString(_bytes).TrimStart('\uFEFF');
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj, Resources.Settings);

        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, Resources.Settings);
    }
}
