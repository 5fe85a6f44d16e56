// Stand-in for the engine's Resources: loads the files under Assets/Resources as assets.
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object, new()
        {
            return Load<T>("Assets/Resources", path);
        }

        /// <summary>
        /// The file folder/path with any extension, or null; a TextAsset gets the file's text.
        /// </summary>
        internal static T Load<T>(string folder, string path) where T : Object, new()
        {
            string file = Path.Combine(folder, path);
            string directory = Path.GetDirectoryName(file);
            if (!Directory.Exists(directory))
            {
                return null;
            }
            string[] files = Directory.GetFiles(directory, Path.GetFileName(file) + ".*");
            if (files.Length == 0)
            {
                return null;
            }
            T asset = new T();
            asset.name = Path.GetFileName(file);
            TextAsset textAsset = asset as TextAsset;
            if (textAsset != null)
            {
                textAsset.text = File.ReadAllText(files[0]);
            }
            return asset;
        }
    }
}
