using UnityEngine;

namespace Example
{
    /// <summary>
    /// Plays the engine for the game's start: a GameObject with Main in the scene, some frames, a
    /// pause and a resume, then quit. Run it from the repository root, the engine project's root.
    /// </summary>
    public static class Program
    {
        private const int FRAMES = 3;

        public static void Main()
        {
            var gameObject = new GameObject("Main");
            gameObject.AddComponent<JellyPhysics.Main>();
            for (int frame = 0; frame < FRAMES; frame++)
            {
                Time.deltaTime = 1f / 30f;
                gameObject.SendMessage("Update");
            }
            gameObject.SendMessage("OnApplicationPause", true);
            gameObject.SendMessage("OnApplicationPause", false);
            gameObject.SendMessage("OnApplicationQuit");
        }
    }
}
