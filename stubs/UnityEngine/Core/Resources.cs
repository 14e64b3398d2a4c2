// Unity engine stand-in: Resources loads from the Resources/ folder beside the program (the main code's src/Resources,
// copied at build): text files as TextAsset, prefabs that the start registers, and a blank placeholder for missing art.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset() { }
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; } = "";
        public override string ToString() { return text; }
    }

    public class ScriptableObject : Object { }

    public static class Resources
    {
        public static string rootPath = Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly Dictionary<string, Object> s_assets = new Dictionary<string, Object>();

        //! Registers an object (a prefab built by the start) under a Resources path.
        public static void Register(string path, Object asset) { s_assets[path] = asset; }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type type)
        {
            if (s_assets.TryGetValue(path, out Object known) && type.IsInstanceOfType(known)) return known;
            string dir = Path.GetDirectoryName(Path.Combine(rootPath, path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault(f => !f.EndsWith(".cs")) : null;
            Object asset = null;
            if (file != null && type.IsAssignableFrom(typeof(TextAsset)))
                asset = new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            else if (!type.IsAbstract && type != typeof(Object) && type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type) && type != typeof(TextAsset))
                asset = placeholder(type, path);
            if (asset != null) s_assets[path] = asset;
            return asset;
        }

        static Object placeholder(Type type, string path)
        {
            Object o = (Object)Activator.CreateInstance(type, true);
            o.name = Path.GetFileName(path);
            return o;
        }
    }
}
