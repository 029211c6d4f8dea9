// Stand-in for the Unity engine's asset loading (UnityEngine.Resources, TextAsset): headless, for running the
// game's scripts under .NET. Prefabs come from builders the host registers (EngineLoop.RegisterPrefab), text
// from <EngineLoop.ResourcesRoot>/NAME.txt; art (materials, textures, fonts, clips, sprites, shaders) is a
// blank placeholder named after its path.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type type)
        {
            if (string.IsNullOrEmpty(path)) return null;
            Func<GameObject> builder = EngineLoop.PrefabBuilder(path);
            if (builder != null && (type.IsAssignableFrom(typeof(GameObject)) || typeof(Component).IsAssignableFrom(type)))
            {
                GameObject prefab = Prefab(path, builder);
                if (prefab == null || type.IsAssignableFrom(typeof(GameObject))) return prefab;
                return prefab.GetComponent(type);
            }
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                string key = "TextAsset:" + path;
                if (s_Cache.TryGetValue(key, out Object cached)) return cached;
                string file = Path.Combine(EngineLoop.ResourcesRoot, path + ".txt");
                if (!File.Exists(file)) return null;
                return s_Cache[key] = new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            }
            string artKey = type.Name + ":" + path;
            if (s_Cache.TryGetValue(artKey, out Object art)) return art;
            // Unity returns null for a path with no asset. Here any path requested as a material,
            // texture, font, clip, sprite or shader yields a placeholder, which is cached by type
            // name and path.
            Object placeholder = Placeholder(type, path);
            if (placeholder != null) s_Cache[artKey] = placeholder;
            return placeholder;
        }

        static GameObject Prefab(string path, Func<GameObject> builder)
        {
            if (s_Prefabs.TryGetValue(path, out GameObject go) && go != null) return go;
            World.AssetDepth++;
            try { go = builder(); }
            catch (Exception ex)
            {
                Debug.LogError("Building prefab '" + path + "' threw " + ex);
                go = null;
            }
            finally { World.AssetDepth--; }
            s_Prefabs[path] = go;
            return go;
        }

        static Object Placeholder(Type type, string path)
        {
            string name = Path.GetFileName(path);
            if (type == typeof(Material)) return new Material(Shader.Find("Standard")) { name = name };
            if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(64, 64) { name = name };
            if (type == typeof(Font)) return new Font(name);
            if (type == typeof(AudioClip)) return new AudioClip(name, 1f);
            if (type == typeof(Sprite)) return new Sprite { name = name };
            if (type == typeof(Shader)) return Shader.Find(path);
            return null;
        }

        /// <summary>
        /// The body is empty in this stub: nothing is unloaded and nothing is returned. Unity frees
        /// unreferenced assets and returns an AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }

        internal static void Reset()
        {
            s_Prefabs.Clear();
            s_Cache.Clear();
        }
    }
}
