// Stand-in for UnityEngine.Resources: reads text assets from the folder named by UNITY_RESOURCES (if set), then from the built-in UnityResources folder beside the assembly; textures are blank placeholders; anything else is null.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>The folder looked in; UNITY_RESOURCES unless a host or test sets another.</summary>
        public static string Folder = Environment.GetEnvironmentVariable("UNITY_RESOURCES");

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        /// <summary>The built-in resources copied beside the assembly (empty splash atlases).</summary>
        public static readonly string BuiltInFolder = Path.Combine(AppContext.BaseDirectory, "UnityResources");

        public static Object Load(string path, Type type)
        {
            return LoadFrom(Folder, path, type) ?? LoadFrom(BuiltInFolder, path, type);
        }

        /// <summary>
        /// A text asset is the file "name", "name.json", "name.txt" or "name.bytes" in the folder, or null.
        /// A texture is a blank 2x2 placeholder (sized from the PNG when "name.png" exists).
        /// </summary>
        internal static Object LoadFrom(string folder, string name, Type type)
        {
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                string file = FindFile(folder, name, "", ".json", ".txt", ".bytes");
                if (file != null) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(name) };
                return null;
            }
            if (type == typeof(Texture2D) || type == typeof(Texture))
            {
                Texture2D t = new Texture2D(2, 2) { name = name };
                string file = FindFile(folder, name, ".png", "");
                if (file != null) t.LoadImage(File.ReadAllBytes(file));
                return t;
            }
            return null;
        }

        private static string FindFile(string folder, string name, params string[] extensions)
        {
            if (string.IsNullOrEmpty(folder) || string.IsNullOrEmpty(name)) return null;
            foreach (string ext in extensions)
            {
                string p = Path.Combine(folder, name + ext);
                if (File.Exists(p)) return p;
            }
            return null;
        }
    }
}
