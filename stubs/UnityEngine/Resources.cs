// Stands in for Unity's engine: Resources.Load from the Resources folder (text assets, PNG textures, prefab placeholders) and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public partial class TextAsset : Object
    {
        internal byte[] data = new byte[0];
        public string text { get { return Encoding.UTF8.GetString(data); } }
        public byte[] bytes { get { return data; } }
        public override string ToString() { return text; }
    }

    public sealed partial class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly string[] textExt = { ".txt", ".bytes", ".json", ".xml", ".csv" };

        internal static void ClearCache() { cache.Clear(); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (string.IsNullOrEmpty(path)) return null;
            string basePath = Path.Combine(EngineSettings.ResourcesPath, path);
            foreach (string ext in new[] { ".prefab", ".png", ".jpg" }.Concat(textExt))
            {
                string file = basePath + ext;
                if (!File.Exists(file)) continue;
                Type produces = ext == ".prefab" ? typeof(GameObject) : ext == ".png" || ext == ".jpg" ? typeof(Texture2D) : typeof(TextAsset);
                if (!systemTypeInstance.IsAssignableFrom(produces) && !(ext == ".prefab" && typeof(Component).IsAssignableFrom(systemTypeInstance))) continue;
                Object o;
                if (!cache.TryGetValue(file, out o) || !o)
                {
                    string name = Path.GetFileName(path);
                    if (ext == ".prefab") o = Prefab.Load(file, name);
                    else if (produces == typeof(Texture2D)) o = Texture2D.FromBytes(File.ReadAllBytes(file), name);
                    else o = new TextAsset { name = name, data = File.ReadAllBytes(file) };
                    cache[file] = o;
                }
                if (o is GameObject && typeof(Component).IsAssignableFrom(systemTypeInstance)) return ((GameObject)o).GetComponent(systemTypeInstance);
                return o;
            }
            return null;
        }
        public static void UnloadAsset(Object assetToUnload)
        {
            if (assetToUnload is GameObject || assetToUnload is Component)
            {
                Debug.LogError("UnloadAsset may only be used on individual assets and can not be used on GameObject's / Components or AssetBundles");
                return;
            }
            foreach (var p in cache.Where(p => ReferenceEquals(p.Value, assetToUnload)).ToList()) cache.Remove(p.Key);
        }
        /// <summary>
        /// Nothing is freed here and the cache keeps every loaded asset, while Unity's
        /// UnloadUnusedAssets unloads assets that are no longer referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }

}
