// Stand-in for UnityEngine.AssetBundle: a bundle file is a JSON object whose members are its text assets (a folder's
// files are its text assets); textures are blank placeholders.
using System;
using System.IO;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        private readonly string _folder;
        private readonly System.Text.Json.Nodes.JsonObject _assets;

        private AssetBundle(string folder, System.Text.Json.Nodes.JsonObject assets = null)
        {
            _folder = folder;
            _assets = assets;
        }

        /// <summary>Returns null when neither the path nor a folder of that name exists, as Unity does for a missing bundle.</summary>
        public static AssetBundle LoadFromFile(string path)
        {
            if (Directory.Exists(path)) return new AssetBundle(path);
            if (File.Exists(path)) return new AssetBundle(null, System.Text.Json.Nodes.JsonNode.Parse(File.ReadAllText(path)).AsObject());
            return null;
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            return (T)LoadAsset(name, typeof(T));
        }

        public Object LoadAsset(string name, Type type)
        {
            if (_assets != null && (type == typeof(TextAsset) || type == typeof(Object)))
                return _assets[name] != null
                    ? new TextAsset(System.Text.Encoding.UTF8.GetBytes(_assets[name].ToJsonString())) { name = name }
                    : null;
            return Resources.LoadFrom(_folder, name, type);
        }

        /// <summary>Nothing to release: the assets read from the bundle are plain objects that stay usable.</summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
        }
    }
}
