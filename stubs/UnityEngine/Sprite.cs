// Stand-in for the engine's Sprite: an image asset; the stand-in does not decode it.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}
