// Stand-in for the engine's TextAsset: a text file loaded as an asset.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text;
    }
}
