// Stand-in for the engine's AssetBundle: a bundle is a folder, an asset a file in it.
using System.IO;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        private string _folder;

        public static AssetBundle LoadFromFile(string path)
        {
            if (!Directory.Exists(path))
            {
                return null;
            }
            return new AssetBundle { _folder = path, name = Path.GetFileName(path) };
        }

        public T LoadAsset<T>(string name) where T : Object, new()
        {
            return Resources.Load<T>(_folder, name);
        }
    }
}
