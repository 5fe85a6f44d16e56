using System;
using System.IO;

namespace JellyPhysics.Tests
{
    /// <summary>
    /// A copy of the project's Assets and ProjectSettings in a temporary folder, which is the working
    /// directory while it is alive, as the engine project's root is.
    /// </summary>
    public sealed class TestProject : IDisposable
    {
        private static readonly string Root = FindRoot();

        private readonly string _previous = Directory.GetCurrentDirectory();
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "jp-" + Guid.NewGuid().ToString("N"));

        public TestProject()
        {
            Copy(Path.Combine(Root, "Assets"), Path.Combine(_folder, "Assets"));
            Copy(Path.Combine(Root, "ProjectSettings"), Path.Combine(_folder, "ProjectSettings"));
            Directory.SetCurrentDirectory(_folder);
        }

        public void Write(string path, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllText(path, text);
        }

        /// <summary>
        /// Copies the editor files into the world's bundle folder.
        /// </summary>
        public void BundleWorld(string worldName)
        {
            Copy("Assets/Resources", "Assets/StreamingAssets/" + worldName + "/Resources");
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(_previous);
            Directory.Delete(_folder, true);
        }

        private static void Copy(string from, string to)
        {
            foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(to, Path.GetRelativePath(from, file));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
        }

        private static string FindRoot()
        {
            string folder = AppContext.BaseDirectory;
            while (!Directory.Exists(Path.Combine(folder, "Assets")))
            {
                folder = Path.GetDirectoryName(folder);
            }
            return folder;
        }
    }
}
