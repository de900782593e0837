// Stand-in for UnityEngine.AssetBundle: a bundle path is taken as a folder (or the folder beside a file); text assets are read from files in it, textures are blank placeholders.
using System;
using System.IO;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        private readonly string _folder;

        private AssetBundle(string folder)
        {
            _folder = folder;
        }

        /// <summary>Returns null when neither the path nor a folder of that name exists, as Unity does for a missing bundle.</summary>
        public static AssetBundle LoadFromFile(string path)
        {
            if (Directory.Exists(path)) return new AssetBundle(path);
            if (File.Exists(path)) return new AssetBundle(Path.GetDirectoryName(path));
            return null;
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            return (T)LoadAsset(name, typeof(T));
        }

        public Object LoadAsset(string name)
        {
            return LoadAsset(name, typeof(Object));
        }

        public Object LoadAsset(string name, Type type)
        {
            return Resources.LoadFrom(_folder, name, type);
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
        }

        public static void UnloadAllAssetBundles(bool unloadAllObjects)
        {
        }
    }
}
