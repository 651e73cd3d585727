// Stand-in for UnityEngine.Resources, ScriptableObject and TextAsset (the Unity engine is not here): assets from Player.ResourcesRoot; databases from JSON, text from files, prefabs from the host, art as blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.Audio;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject instance = (ScriptableObject)Activator.CreateInstance(type, true);
            instance.name = "";
            return instance;
        }
    }

    public sealed class TextAsset : Object
    {
        internal TextAsset(string name, string text)
        {
            this.name = name;
            this.text = text;
        }

        public string text { get; private set; }
    }

    public sealed class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public static class Resources
    {
        static Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();

        internal static void Reset()
        {
            cache = new Dictionary<(string, Type), Object>();
        }

        internal static IEnumerable<Object> LoadedAssets()
        {
            return cache.Values.Where(asset => asset).Distinct().ToArray();
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static Object Load(string path, Type type)
        {
            // A cached asset that has since been destroyed fails this test, so it is found and
            // cached again.
            if (cache.TryGetValue((path, type), out Object cached) && cached) return cached;
            Object asset = Find(path, type);
            if (asset) cache[(path, type)] = asset;
            return asset;
        }

        static Object Find(string path, Type type)
        {
            string name = Path.GetFileName(path);
            if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                if (Player.prefabBuilders.TryGetValue(path, out Func<GameObject> build))
                {
                    if (!cache.TryGetValue((path, typeof(GameObject)), out Object template) || !template)
                    {
                        template = Player.BuildPrefab(build);
                        cache[(path, typeof(GameObject))] = template;
                    }
                    return typeof(Component).IsAssignableFrom(type) ? ((GameObject)template).GetComponent(type) : template;
                }
                if (type != typeof(Object)) return null;
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                // Unlike Unity, which loads a serialized asset, a ScriptableObject is filled by
                // JsonUtility from a .json file of the same name; with no such file the result is
                // null.
                string file = FindFile(path, ".json");
                if (file == null) return null;
                ScriptableObject database = ScriptableObject.CreateInstance(type);
                JsonUtility.FromJsonOverwrite(File.ReadAllText(file), database);
                database.name = name;
                return database;
            }
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                string file = FindFile(path, null);
                return file == null ? null : new TextAsset(name, File.ReadAllText(file));
            }
            // Unlike Unity, which returns null when nothing is at the path, each of these types
            // gets a new blank object for any path.
            if (type == typeof(Sprite)) return Sprite.Placeholder(name);
            if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D(4, 4, TextureFormat.RGB24, false) { name = name };
            if (type == typeof(AudioClip)) return new AudioClip(name, 1f);
            if (type == typeof(Material)) return new Material(name);
            if (type == typeof(AudioMixerGroup)) return new AudioMixerGroup(name);
            return null;
        }

        // The file at path with the given extension, or with any extension when none is given; names compare without case, as Unity's do.
        static string FindFile(string path, string extension)
        {
            string folder = Path.Combine(Player.ResourcesRoot, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(folder)) return null;
            string name = Path.GetFileName(path);
            return Directory.GetFiles(folder).FirstOrDefault(file =>
                string.Equals(Path.GetFileNameWithoutExtension(file), name, StringComparison.OrdinalIgnoreCase)
                && (extension == null ? !file.EndsWith(".meta") : string.Equals(Path.GetExtension(file), extension, StringComparison.OrdinalIgnoreCase)));
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            // Unlike Unity, which loads over later frames, the asset is loaded at once and the
            // request is already done.
            return new ResourceRequest { asset = Load(path, typeof(T)), isDone = true, progress = 1f };
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            foreach ((string, Type) key in cache.Where(pair => pair.Value == assetToUnload).Select(pair => pair.Key).ToArray()) cache.Remove(key);
        }

        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            return Player.FindObjects(type, true);
        }
    }
}
